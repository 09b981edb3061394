/*
 * Converts rectangles and points laid out for a reference screen, 800×480 by default, to the real
 * screen by multiplying by the ratio of actual to reference size on each axis. SetScreenSize
 * changes the reference for every later call.
 */
using UnityEngine;

public static class CFitScreen {
	
	public static Vector2 ScreenSize = new Vector2(800,480);
	
		
	public static void SetScreenSize(Vector2 Size)
	{
		ScreenSize = Size;
	}	
	
	// 비율보 화면에 맞추기(회전X)
	public static Rect GetFitScreen(Rect Position, bool iProportional = false)
	{
		return GetFitScreen(ScreenSize,Position,iProportional);
	}

	// 비율보 화면에 맞추기(회전X)
	public static Rect GetFitScreen(Vector2 ScreenSize,Rect Position, bool iProportional = false)
	{
 		// For a 1280×720 screen, CX = 1.6 and CY = 1.5. The rect (100,100,50,50) becomes
 		// (160,150,80,75), or (160,150,80,80) when proportional.
 		float CX = Screen.width  / ScreenSize.x;
        float CY = Screen.height / ScreenSize.y;
        
        // The proportional mode scales both width and height by the width ratio to keep the aspect
        // ratio. Position is still scaled per axis.
        if(iProportional)
        {
	    	Position.width  *= CX;
	    	Position.height *= CX;        
        }
        else
        {
	    	Position.width  *= CX;
	    	Position.height *= CY;
	    }
	    Position.x *= CX;
	    Position.y *= CY;
	    return Position;
	}	
	
	public static float GetFitY(float Y)
	{
	    return Y * (Screen.height / ScreenSize.y);
	}
	public static float GetFitX(float X)
	{
	    return X * (Screen.width / ScreenSize.x);
	}
	/// <summary>
	/// Scales only the position and leaves the size as given.
	/// </summary>
	public static Rect GetFitPos(Rect Position)
	{
 		float CX = Screen.width  / ScreenSize.x;
        float CY = Screen.height / ScreenSize.y;
        
	    Position.x *= CX;
	    Position.y *= CY;
	    return Position;
	}
	public static Vector2 GetFitPos(Vector2 Position)
	{
 		float CX = Screen.width  / ScreenSize.x;
        float CY = Screen.height / ScreenSize.y;
        
	    Position.x *= CX;
	    Position.y *= CY;
	    return Position;
	}   
	    
	 public static Rect GetFitSize(Rect Position)
	{
 		float CX = Screen.width  / ScreenSize.x;
        float CY = Screen.height / ScreenSize.y;
        
	    Position.width  *= CX;
	    Position.height *= CY;
	    return Position;
	}
	
	/// <summary>
	/// Uses strict comparisons, so a point exactly on an edge counts as outside.
	/// </summary>
	public static bool Coll2BoxTest(Rect irange, Vector3 point)
	{
		if( point.x > irange.xMin &&
			point.x < irange.xMax &&
			point.y > irange.yMin &&
			point.y < irange.yMax  )
		{
			return true;
		}
		return false;
	}
}
