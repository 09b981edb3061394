/*
 * Drives a missile in two phases. While its standby time lasts, it follows the inherited ballistic
 * arc. After that it turns toward the target and moves at 50 units per update until within 50
 * units of the target. At that point it raises EffectEndEvent and disables itself.
 */
using UnityEngine;

public class CMissileEffect : CMoveEffect
{	
	//CMoveEffect 상속	
	
	Vector2 teagetpos;
	
	float standbytime;
	
	public delegate void EffectEndEventHandler();
    public event EffectEndEventHandler EffectEndEvent;
    
	public CMissileEffect(Vector2 iStartPos, Texture2D iTex) :
	base(iStartPos,iTex)
	{
		teagetpos = Vector2.zero;
		standbytime = 0;
	}
	
	//iTeagetpos  - 누구에게
	public void Active(Vector2 iteagetpos, float istandbytime)			//유도 시작	
	{
		teagetpos = iteagetpos;
		standbytime = istandbytime;
		Active();
	}
	
	public void Update () 
	{
		if(!enable)	return;
		
		// standbytime encodes the phase. Zero or above means the arc is running. Any other
		// negative value runs the turning step once. -999 marks the homing phase.
		if(standbytime >=0)
		{
			//Burst Move 업데이트
			base.Update();
			standbytime -= Time.deltaTime;
		}
		else if( standbytime == -999 )
		{
			//유도
			Position.x += MovePos.x * 50;
			Position.y += MovePos.y * 50;
			// GameManager.Temp_v2 is used as scratch storage for the distance check.
			GameManager.Temp_v2.x = Position.x;
			GameManager.Temp_v2.y = Position.y;

			if(Vector2.Distance(GameManager.Temp_v2, teagetpos ) < 50)
			{
				if(EffectEndEvent != null)
				{
					EffectEndEvent();
				}
				enable = false;
			}			

		}
		else
		{
			//유도 준비
			Position.x += MovePos.x;
			Position.y += MovePos.y;

			// Replaces MovePos with the unit direction from the current Position to the target.
			// The homing phase steps along this direction.
			MovePos.x = teagetpos.x - Position.x;
			MovePos.y = teagetpos.y - Position.y;	
			
			MovePos.Normalize();
			
			standbytime = -999;
		}
    }
    
	public void Darw()
	{		
		base.Darw();
	}
}
