/*
 * Animates and draws a texture on a ballistic arc in GUI coordinates. Active resets the arc to the
 * start point and enables it. Update computes the path point from the start, initial speed, angle
 * and scaled elapsed time. Darw draws the texture at Position offset by that point, repeated
 * number times spaced by distance. Subclasses reuse these protected fields for their own movement.
 */
using UnityEngine;

public class CMoveEffect {
	protected const float Gravity = 9.8f;   //중력상수
	
	protected Texture2D Tex;                //이펙트용 이미지
	protected Rect      Position;           //위치	
	protected Vector2   StartPos;           //출발 지점

	protected Vector2   MovePos;            //이동지점
	
	protected float     PassTime;           //흐른 시간
	protected float     FirstSpeed;         //초기 속도
	protected float     Theta;              //각도	
	protected float     TimeScale;          //배속
	
	protected bool      enable;             //Update&Draw 허용 여부
	
	protected byte      number;             //생필 갯수
	protected Vector2   distance;           //간격
	
	public CMoveEffect(Vector2 iStartPos, Texture2D iTex) {
		
		Tex		= iTex;
		// The drawn size comes from the texture's pixel size.
		Position    = new Rect(0,0,iTex.width, iTex.height);	

		MovePos     = Vector2.zero;
		
		enable      = false;
		
		StartPos    = iStartPos;
		
		PassTime    = 0;
		FirstSpeed  = 50;
		Theta       = -45;
		
		TimeScale   = 1;
		
		number      = 1;
		distance    = Vector2.zero;
	}
	
	public void Active()
	{
		Reset();
		enable = true;
	}
	
	public void Sleep()
	{
		enable = false;
	}
	
	public bool isEnable()
	{
		return enable;
	}
	
	public void setTheta(float iTheta)
	{
		Theta = iTheta;
	}
	
	public void setFirstSpeed(float iFirstSpeed)
	{
		FirstSpeed = iFirstSpeed;
	}

	public void setNumber (byte iNumber)
	{
		number = iNumber;
	}
	
	public void setDistance (Vector2 iDistance)
	{
		distance = iDistance;
	}
	
	public void setTimeScale(float iTimeScale)
	{
		TimeScale = iTimeScale;
	}
	
	/// <summary>
	/// Returns the current path point, not Position.
	/// </summary>
	public Vector2 getPosition()
	{
		return MovePos;
	}
	
	public void Update () 
	{
		if(!enable) return;
		
		// Theta goes to Mathf.Cos and Mathf.Sin in radians. Gravity is added to y because GUI y
		// grows downward. For example, start (0,0), speed 50, Theta 0 and PassTime 1 give (50,
		// 4.9).
		MovePos.x = StartPos.x + FirstSpeed * Mathf.Cos(Theta) * PassTime;
	    MovePos.y = StartPos.y + FirstSpeed * Mathf.Sin(Theta) * PassTime +
	                            Gravity * (Mathf.Pow(PassTime,2)) * 0.5f;
	    
	    // TimeScale speeds up the arc. A value of 8 covers eight times the arc time per second.
	    PassTime += Time.deltaTime * TimeScale;
	}
	
	public void Darw()
	{
		if(!enable)	return;		
		
		Rect Pos = Position;
		Pos.x += MovePos.x;
		Pos.y += MovePos.y;
		
		// Draws number copies. With number 3 and distance (10,0), copies are at x, x+10 and x+20.
		for(int i = 0; i < number; i++)
		{			
			
			GUI.DrawTexture(CFitScreen.GetFitScreen(Pos),Tex);
			Pos.x += distance.x;
			Pos.y += distance.y;
			
		}
	}
	
	public void Reset()
	{
		MovePos = StartPos;	
		Position.x = StartPos.x;
		Position.y = StartPos.y;
		PassTime = 0;
	}
}
