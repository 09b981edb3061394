/*
 * Makes a star twinkle. The star stays hidden in STANDBY until the timer fires, then grows from
 * zero to the texture size times fScale while staying centred, shrinks back to zero, and waits
 * again. Update must be called every frame for both the animation and the timer. Darw places the
 * star around the given point.
 */
using UnityEngine;

public class CStarEffect {
	
	private enum STATE
	{
		IN,
		OUT,
		STANDBY,
	}
	
	private Texture2D Tex;
	private Rect Position;
	
	private STATE eState;
	
	private Vector2 v2Speed;
	
	CTimer Timer;
	
	float fScale;
	
	
	
	public CStarEffect(Texture2D iTex) {
		Tex = iTex;
		Position = new Rect(0,0,0,0);
		eState = STATE.STANDBY;
		
		fScale = 1;
		
		// The speed per unit of elapsed time is a tenth of the texture size, scaled by fScale.
		v2Speed.x = Tex.width * 0.1f * fScale;
		v2Speed.y = Tex.height * 0.1f * fScale;
		
		// The first wait is a random float from 1 to 3.
		Timer = new CTimer(Random.Range(1f,3f),true);
	}
	
	public void Update() 
	{
		Active();
		
		// A timer tick restarts IN even if a twinkle is still in progress.
		if(Timer.UpdateTime())
		{
			eState = STATE.IN;
			Timer.setIntervalTime(Random.Range(1f,3f));
		}
	}
	public void Darw(Vector2 Pos) 
	{
		if(eState == STATE.STANDBY) return;
		Rect _Position = Position;
		
		// Offsets the origin to the centre of a texture-sized box at Pos, so the zero-size rect
		// grows from that centre.
		_Position.x += Pos.x + Tex.width*0.5f;
		_Position.y +=  Pos.y + Tex.height*0.5f;
		GUI.DrawTexture(CFitScreen.GetFitScreen(_Position),Tex);
	}
	void Active() 
	{
		switch(eState)
		{
			case STATE.IN:
			    Position.width += v2Speed.x * GameManager.getElapsedTime();
			    Position.height += v2Speed.y * GameManager.getElapsedTime();
			    // Moving by half the size change keeps the centre fixed. A width gain of 10 moves
			    // x by -5.
			    Position.x -= v2Speed.x * 0.5f * GameManager.getElapsedTime();
			    Position.y -= v2Speed.y * 0.5f * GameManager.getElapsedTime();
			    
			    if(Position.width >= Tex.width*fScale)
			    {
			    	eState = STATE.OUT;
			    }
			break;
			case STATE.OUT:	
			    Position.width -= v2Speed.x * GameManager.getElapsedTime();
			    Position.height -= v2Speed.y * GameManager.getElapsedTime();
			    Position.x += v2Speed.x * 0.5f * GameManager.getElapsedTime();
			    Position.y += v2Speed.y * 0.5f * GameManager.getElapsedTime(); 
			    
			    if(Position.width <= 0)
			    {
			    	// STANDBY hides drawing and stops size changes until the timer fires again.
			    	eState = STATE.STANDBY;
			    }
			break;
		}
	}
	
	/// <summary>
	/// The speed scales with the target size, so growing always takes 10 units of elapsed time:
	/// Tex.width×fScale divided by Tex.width×0.1×fScale.
	/// </summary>
	public void setScale(float Size)
	{
		fScale = Size;
		
		v2Speed.x = Tex.width * 0.1f * fScale;
		v2Speed.y = Tex.height * 0.1f * fScale;
	}
	
}
