/*
 * A screen transition that closes two textured panels and then opens them again. The panels slide
 * in from the top and bottom edges until they meet at mid-screen, and black strips then grow out
 * from the middle. StartEffect activates the object, runs this closing sequence in a coroutine and
 * then calls OnEffectStart. EndEffect shrinks the strips, slides the panels back out and then
 * calls OnEffectEnd. OnGUI draws all four rects every frame, so the coroutines only need to move
 * them.
 */
using UnityEngine;
using System.Collections;

public class Close_Vertical : CEffect
{
	public float CloseTime;
	public Texture CloseTeture;
	public Texture BlackTeture;
	public Rect CloseUp;
	public Rect BlackUp;
	public Rect CloseDown;
	public Rect BlackDown;
	private float ScreenHeight = Screen.height;
	private float ScreenWidth = Screen.width;
	
	private enum EFFECTSTATE
	{
		OPEN,
		CLOSE
	};
	
	
	public float fShift;
	
	void Awake()
	{
		// Per-frame step that spreads half the screen height over CloseTime*30 steps. For example,
		// a 960-pixel screen with CloseTime 1 moves 960*0.5/30 = 16 pixels per frame.
		fShift = ScreenHeight*0.5f/(CloseTime*30.0f);
		
		CloseUp = new Rect(0.0f,-ScreenHeight*0.5f,ScreenWidth,ScreenHeight*0.5f);
		CloseDown = new Rect(0.0f,ScreenHeight,ScreenWidth,ScreenHeight*0.5f);
		
		// Both black strips start as zero-height lines at mid-screen.
		BlackUp = BlackDown = new Rect(0.0f,ScreenHeight*0.5f,ScreenWidth,0.0f);
	}

	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(this);
		// The object persists across scenes but stays inactive until StartEffect switches it on.
		gameObject.active = false;
		gameObject.tag = "CameraEffect";
	}
	
	public override IEnumerator StartEffect(GameObject obj)
	{
		Iobj = obj;
		gameObject.active = true;
		yield return StartCoroutine(FadeEffect(EFFECTSTATE.CLOSE));
	}
	
	IEnumerator FadeEffect(EFFECTSTATE EffectState)
	{
		switch(EffectState)
		{
			case EFFECTSTATE.OPEN:
			{
				Debug.Log("BlackUp.yMin"+BlackUp.yMin);
				Debug.Log("BlackUp.top"+BlackUp.yMax);
				while(BlackUp.yMin<BlackUp.yMax)
				{
					
					BlackUp.yMin += fShift*0.5f;
					BlackDown.yMin -= fShift*0.5f;
					if(BlackUp.yMin>BlackUp.yMax)
					{
						BlackUp.yMin = BlackUp.yMax;
					}
					yield return null;
				}
				yield return new WaitForSeconds(0.5f);
				while(CloseUp.y>-ScreenHeight*0.5f)
				{
					CloseUp.y-=fShift;
					CloseDown.y+=fShift;
					if(CloseUp.y<-ScreenHeight*0.5f)
					{
						CloseUp.y = -ScreenHeight*0.5f;
					}
					yield return null;
				}
				OnEffectEnd();
				break;
			}
			case EFFECTSTATE.CLOSE:
			{
				// CloseUp moves one fShift per frame and is clamped to stop exactly at the top
				// edge. CloseDown moves the same distance each frame but is not clamped.
				while(CloseUp.y<0)
				{
					CloseUp.y+=fShift;
					CloseDown.y-=fShift;
					if(CloseUp.y>0)
					{
						CloseUp.y = 0;
					}
					yield return null;
				}
				yield return new WaitForSeconds(0.5f);
				while(BlackUp.yMin>0)
				{
					BlackUp.yMin-=fShift*0.5f;
					BlackDown.yMin+=fShift*0.5f;
					if(BlackUp.yMin<0)
					{
						BlackUp.yMin = 0;
					}
					yield return null;
				}
				OnEffectStart();
				break;
			}
		}
		yield return null;
	}
	
	public override IEnumerator EndEffect(GameObject obj)
	{
		Iobj = obj;
		yield return StartCoroutine(FadeEffect(EFFECTSTATE.OPEN));
	}
	void OnGUI()
	{
		GUI.depth = -1;
		GUI.DrawTexture(CloseUp,CloseTeture);
		GUI.DrawTexture(CloseDown,CloseTeture);
		GUI.DrawTexture(BlackUp,BlackTeture);
		GUI.DrawTexture(BlackDown,BlackTeture);
	}
}
