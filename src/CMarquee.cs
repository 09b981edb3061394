/*
 * Slides the rects of a caller-owned array along x toward a target, one after another. Each rect
 * starts only after the previous one has moved more than Distance from its start. The caller's
 * array is written in place, so the caller sees the new positions directly. Start picks the end or
 * the recovery target, and Update advances while running. EffectFinshEvent fires when the last
 * rect arrives.
 */
using UnityEngine;

public class CMarquee {
	private Rect[] RectArray;	
	private Rect[] StartRectArray;
	
	private Vector2 EndPos;	
		
	private int    NowIndex;
	
	float	Distance;
	float   TeagetPos;
	
	bool   bEnable;
	
	Rect RecoverPos;
	
	float[] currentVelocity;
	
	private float smoothTime;
		
	public delegate void EffectFinshHandler();
    public event EffectFinshHandler EffectFinshEvent;
	
	public CMarquee(ref Rect[] i_RectArray,Vector2 i_EndPos,float nDistance, float TimeLength) {
		RectArray = i_RectArray;
		// Start positions used to measure Distance. RecoverPos keeps the first rect's original x
		// as the return target.
		StartRectArray = (Rect[])RectArray.Clone();	
		EndPos = i_EndPos;
		Distance = nDistance;
		NowIndex = 0;
		
		RecoverPos = StartRectArray[0];
		TeagetPos = EndPos.x;
		
		bEnable = false;		
		smoothTime = TimeLength;
		currentVelocity = new float[RectArray.Length];	
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if(bEnable)
		{
			Active();
		}
	}
	
	/// <summary>
	/// Restores the rects and the index, but leaves the running flag and the SmoothDamp velocities
	/// as they were.
	/// </summary>
	public void Reset()
	{
		NowIndex = 0;
		
		for(int i = 0; i < StartRectArray.Length; i++)
		{
			RectArray[i] = StartRectArray[i];
		}
	}
	
	private void Active()
	{		
		if(RectArray.Length == 0)
		{
			return;
		}
		
		for(int i = 0; i < RectArray.Length; i++)
		{
			// Only rects up to NowIndex move; the later ones wait.
			if(i > NowIndex) break;
			RectArray[i].x = Mathf.SmoothDamp(RectArray[i].x, TeagetPos, ref currentVelocity[i], smoothTime);		
		}
		
		// With Distance 20, rect 1 starts once rect 0 is more than 20 from its start.
		if( Mathf.Abs(RectArray[NowIndex].x - StartRectArray[NowIndex].x) > Distance )
		{
			if(NowIndex < RectArray.Length - 1)
			NowIndex++;
		}
		
		// Finishes when the last rect is within 0.05 of the target. Clearing bEnable makes the
		// event fire only once per Start.
		if( Mathf.Abs(RectArray[RectArray.Length - 1].x - TeagetPos) < 0.05f )
		{
			bEnable = false;
			if(EffectFinshEvent != null)
			{
				EffectFinshEvent();
			}
		}
	}
	
	public void Start(bool Recover)
	{
		if(Recover)
		{
			TeagetPos = RecoverPos.x;
		}
		else
		{
			TeagetPos = EndPos.x;
		}
		
		// Takes a new snapshot so distances are measured from where the rects are now.
		StartRectArray = (Rect[])RectArray.Clone();	
		NowIndex = 0;
		bEnable  = true;
	}
	
	/// <summary>
	/// Returns true while the slide is still running.
	/// </summary>
	public bool isEnd()
	{
		return bEnable;
	}
	
}
