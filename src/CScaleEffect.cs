/*
 * Shows a fading, growing pulse of a texture. Active resets full opacity and the default size.
 * Update grows the size in proportion to itself and eases alpha toward 0. Once the pulse is nearly
 * transparent, it waits for the timer and then resets, turning off unless Repeat is set. Both Darw
 * overloads tint through GUI.color and restore white afterward.
 */
using UnityEngine;

public class CScaleEffect {
	private Texture2D Tex;
	private Rect Position;
	private Vector2 defaultszie;
	private bool  enable;
	
	private float currentVelocity;
	private float smoothTime;
	Color color;
	
	CTimer Timer;
	bool Repeat;
	
	private float fscale;
	
	
	public CScaleEffect(Texture2D iTex) {
		Tex = iTex;
		defaultszie = new Vector2(iTex.width,iTex.height);
		Position = new Rect(0,0,iTex.width,iTex.height);
		enable = false;
		
		smoothTime = 0.2f;
		currentVelocity = 0;
		color = new Color(1,1,1,1);
		
		Timer = new CTimer(0,true);
		Repeat = false;
		
		fscale = 1;
	}
	
	public void setRepeat(bool bRepeat)
	{
		Repeat = bRepeat;
	}
	public void setIntervalTime(float time)
	{
		Timer.setIntervalTime(time);
	}
	
	public void Update () 
	{
		if(!enable) return;
		
		// SmoothDamp only approaches 0, so a small threshold is used to detect the end of the
		// fade.
		if(color.a <= 0.01f)
		{
			if(Timer.UpdateTime())
			{
				if(!Repeat)
					enable = false;
				color.a = 1;
				Position.width = defaultszie.x;
				Position.height = defaultszie.y;						
			}
		}
		else
		{
			// Growth compounds. A width of 100 with elapsed time 1 becomes 105.
			Position.width += Position.width * 0.05f * GameManager.getElapsedTime();
	    	Position.height += Position.height * 0.05f * GameManager.getElapsedTime();
	    	color.a = Mathf.SmoothDamp(color.a,0,ref currentVelocity,smoothTime);
	    }
    }
    public void Darw(Vector2 Pos) 
	{
		if(!enable) return;
		
		GUI.color = color;
		Rect EffectPos = Position;
	    // Centres the current grown size on Pos.
	    EffectPos.x = Pos.x - Position.width*0.5f;
	    EffectPos.y = Pos.y - Position.height*0.5f;
	    GUI.DrawTexture(CFitScreen.GetFitScreen(EffectPos),Tex);		    
	    // Restored so later GUI draws are not faded.
	    GUI.color = Color.white;
	}
	public void Darw(Rect Pos) 
	{
		if(!enable) return;
		
		GUI.color = color;
		Rect EffectPos = Position;
		
		// The Rect overload scales by fscale and offsets by half the growth beyond the default
		// size. A default of 100 drawn at 120 shifts x left by 10.
		EffectPos.width *= fscale;
		EffectPos.height *= fscale;
		
	    EffectPos.x = Pos.x - (EffectPos.width-defaultszie.x)*0.5f;
	    EffectPos.y = Pos.y - (EffectPos.height-defaultszie.y)*0.5f;
	    
	    GUI.DrawTexture(CFitScreen.GetFitScreen(EffectPos),Tex);		    
	    GUI.color = Color.white;
	}
	
	public void setScale(float iscale)
	{
		fscale = iscale;
	}
	public void Active() 
	{
		color.a = 1;
		Position.width = defaultszie.x;
		Position.height = defaultszie.y;	
		enable = true;
	}
	public void setSize(Vector2 isize) 
	{
		// Takes effect only at the next reset, through Active or the timer.
		defaultszie = isize;
	}
	

}
