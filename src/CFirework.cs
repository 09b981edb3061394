/*
 * Groups a number of missile effects that share a start point and texture, and updates and draws
 * them together. Each missile's end event is forwarded as this object's EffectEndEvent, so
 * subscribers get one call per missile that reaches its target.
 */
using UnityEngine;

public class CFirework {
	
	private CMissileEffect[] MissileArray;
    public event CMissileEffect.EffectEndEventHandler EffectEndEvent;

	public CFirework(Vector2 iStartPos, Texture2D iTex, int number)
	{
		MissileArray = new CMissileEffect[number];
		for(int i = 0; i < number; i++)
		{
			MissileArray[i] = new CMissileEffect(iStartPos, iTex);
			MissileArray[i].EffectEndEvent += OnFireworkEffectEnd;
		}
	}
	
	public void Active(Vector2 iteagetpos, float istandbytime)
	{
		float standby = istandbytime;
		
		// The first missile uses angle 10.5 and speed 40. Each later missile gets an integer speed
		// from 45 to 54 and an angle 0.05 larger than the previous one.
		float theta = 10.5f;
		float speed = 40f;
		
		foreach(CMissileEffect Missile in MissileArray )
		{
			Missile.setTheta(theta);
			Missile.setFirstSpeed(speed);
			Missile.setTimeScale(8.0f);
			
			// Staggers launches. A standby time of 2 gives each missile a random value from 2 to
			// 2.5.
			standby = Random.Range(istandbytime, istandbytime*1.25f);
		
			Missile.Active(iteagetpos,standby);		
		
			speed = Random.Range(45,55);
			theta += 0.05f;
		}
	}
	
	public void Update()
	{
		foreach(CMissileEffect Missile in MissileArray )
		{
			Missile.Update();
		}
	}
	
	public void Draw()
	{
		foreach(CMissileEffect Missile in MissileArray )
		{
			Missile.Darw();
		}
	}
	
	void OnFireworkEffectEnd()
	{
		if(EffectEndEvent != null)
		{
			EffectEndEvent();
		}
	}
}
