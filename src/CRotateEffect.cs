/*
 * Draws a texture rotated by Angle around a pivot at the centre of its screen-fitted rect.
 * KEEPROTATE spins continuously with elapsed time. SWING runs a timed state machine that eases
 * Angle with SmoothDamp. The pivot is recomputed only in SetPosition and SetPos, so a later
 * setProportional call leaves the old pivot in place.
 */
using UnityEngine;

public class CRotateEffect {
	
	public enum SWING{
		STANDBY,
		SWING_L,
		SWING_R,
		SWING_RR,
		SWING_LL,
		SWING_RRR,
		SWING_LLL,
		RECOVER,
	}
	
	public enum MODE {
		KEEPROTATE,
		SWING,		
	}
	
	private Texture2D Tex;
	private Rect Pos;
	
	private Vector2 RotPos;
	private float Angle;
	
	MODE   eMode;
	SWING   eSwing;
	
	CTimer  Timer;
	
	bool bProportional;
	
	float smoothTime;
	float[] currentVelocity = new float[3];
	
	public CRotateEffect(Vector2 iPos, Texture2D iTex, MODE iMODE) {
		eMode = iMODE;
		Pos = new Rect(iPos.x,iPos.y,iTex.width,iTex.height);
		// This value is replaced at once by SetPosition below.
		RotPos = iPos + new Vector2(iTex.width*0.5f + iPos.x,iTex.height*0.5f + iPos.y);

		SetPosition(iPos);
		Tex = iTex;
		Angle = 0;
		eSwing = SWING.STANDBY;
		bProportional = false;
		if(eMode == MODE.SWING)
			Timer = new CTimer(1,true);
		smoothTime = 0.8f;
	}
	
	public CRotateEffect(Rect iPos, Texture2D iTex, MODE iMODE) {
		eMode = iMODE;
		Pos = iPos;
		RotPos = new Vector2(iPos.x,iPos.y) + new Vector2(iPos.width*0.5f + iPos.x,iPos.height*0.5f + iPos.y);
		
		SetPosition(new Vector2(iPos.x,iPos.y));
		Tex = iTex;
		Angle = 0;
		eSwing = SWING.STANDBY;
		bProportional = false;
		if(eMode == MODE.SWING)
			Timer = new CTimer(1,true);
		smoothTime = 0.8f;
	}
	
	public void setProportional(bool iProportional)
	{
		bProportional = iProportional;
	}
	
	public void SetAngle(float iAngle)
	{
		Angle = iAngle;
	}
	
	public void SetPos(Rect iPos)
	{
		Pos = iPos;
		SetPosition(new Vector2(iPos.x,iPos.y));
	}
	
	public void Update () 
	{
		switch(eMode)
		{
		case MODE.KEEPROTATE:
			// Adds 5 degrees per unit of elapsed time.
			Angle += 5* GameManager.getElapsedTime();
			break;
		case MODE.SWING:
			UpdateSwing();
			break;	
		}
	}
	public void Darw() 
	{		
		// Rotates the GUI matrix, draws, then rotates back by -Angle, so later GUI calls draw
		// unrotated.
		GUIUtility.RotateAroundPivot(Angle,RotPos);
		GUI.DrawTexture(CFitScreen.GetFitScreen(Pos,bProportional),Tex);
		GUIUtility.RotateAroundPivot(-Angle,RotPos);
	}
	
	public void SetPosition(Vector2 iPos)
	{
		Pos.x = iPos.x;
		Pos.y = iPos.y;
		
		// At the default 800×480 screen, Pos (100,100) with a 50×50 texture gives the pivot
		// (125,125).
		Rect FitScreenRect = CFitScreen.GetFitScreen(Pos,bProportional);
		RotPos.x = FitScreenRect.x + FitScreenRect.width*0.5f;
		RotPos.y = FitScreenRect.y + FitScreenRect.height*0.5f;
	}

	void UpdateSwing()
	{
		switch(eSwing)
		{
		// Moves straight to SWING_L with a 0.2 interval. The interval becomes 0.4 if UpdateTime
		// returns true on this same call.
		case SWING.STANDBY:
			//대기
			eSwing = SWING.SWING_L;
			Timer.setIntervalTime(0.2f);
			if(Timer.UpdateTime())
				Timer.setIntervalTime(0.4f);
			break;
		// Each timer tick advances the cycle L, R, LL, RR and back to L, easing the angle toward
		// -8, 0, 8 and 0.
		case SWING.SWING_L:
			//왼흔->0
			if(Timer.UpdateTime())
			{
				eSwing = SWING.SWING_R;
			}
			// One velocity slot is shared by all states, so the easing carries speed across state
			// changes.
			Angle = Mathf.SmoothDamp(Angle,-8,ref currentVelocity[0],smoothTime);
			break;
		case SWING.SWING_R:
			//오른흔->0
			if(Timer.UpdateTime())
			{
				eSwing = SWING.SWING_LL;
			}
			Angle = Mathf.SmoothDamp(Angle,0,ref currentVelocity[0],smoothTime);
			break;
		case SWING.SWING_LL:
			//왼흔->0
			if(Timer.UpdateTime())
			{
				eSwing = SWING.SWING_RR;
			}
			Angle = Mathf.SmoothDamp(Angle,8,ref currentVelocity[0],smoothTime);
			break;
		case SWING.SWING_RR:
			//오른흔->0
			if(Timer.UpdateTime())
			{
				eSwing = SWING.SWING_L;
			}
			Angle = Mathf.SmoothDamp(Angle,0,ref currentVelocity[0],smoothTime);
			break;
		// These states also ease Pos toward fixed points. SetPosition is not called here, so the
		// pivot does not move.
		case SWING.SWING_LLL:
			//왼흔->대기위치
			if(Timer.UpdateTime())
			{
				eSwing = SWING.SWING_RRR;
			}
			Angle = Mathf.SmoothDamp(Angle,9,ref currentVelocity[0],smoothTime);
			Pos.x = Mathf.SmoothDamp(Pos.x,30,ref currentVelocity[1],smoothTime);
			Pos.y = Mathf.SmoothDamp(Pos.y,490,ref currentVelocity[2],smoothTime);
			
			break;
		case SWING.SWING_RRR:
			//오른흔->대기위치
			if(Timer.UpdateTime())
			{
				eSwing = SWING.SWING_L;
			}
			Angle = Mathf.SmoothDamp(Angle,-4,ref currentVelocity[0],smoothTime);
			Pos.x = Mathf.SmoothDamp(Pos.x,9,ref currentVelocity[1],smoothTime);
			Pos.y = Mathf.SmoothDamp(Pos.y,483,ref currentVelocity[2],smoothTime);

			break;
		// Integer Random.Range excludes its maximum, so the interval is 1 or 2.
		case SWING.RECOVER:
			eSwing = SWING.SWING_L;
			Timer.setIntervalTime( UnityEngine.Random.Range(1,3));
			break;
		}
	}
	
	
	
}
