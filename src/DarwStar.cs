/*
 * A singleton that loads on and off star textures from Resources and draws a row of four stars.
 * CreateInstace must run first, because getInstace returns null until it does.
 */
using UnityEngine;

public class DarwStar
{
	private DarwStar()
	{
		TEX_STAR_ON = Resources.Load("StarOn",typeof(Texture2D)) as Texture2D;
		TEX_STAR_OFF = Resources.Load("StarOff",typeof(Texture2D)) as Texture2D;
		rect.width = TEX_STAR_ON.width;
		rect.height = TEX_STAR_ON.height;
	}
	private static DarwStar Instance = null;
	public static void CreateInstace()
	{
		if(Instance == null)
		{
			Instance = new DarwStar();
		}
	}

	public static DarwStar getInstace()
	{
		return Instance;
	}

	private Texture2D TEX_STAR_ON;
	private Texture2D TEX_STAR_OFF;
	private Rect rect;

	public void Darw(Vector2 iPos,int iNumber)
	{
		rect.x = iPos.x;
		rect.y = iPos.y;
		// iNumber counts down once per star, so iNumber+1 stars are lit. A value of 1 lights two
		// stars, 3 or more lights all four, and a negative value lights none.
		for(int i=0;i<4;i++)
		{
			if(iNumber >= 0)
			{
				GUI.DrawTexture(CFitScreen.GetFitScreen(rect, false),TEX_STAR_ON);
			}
			else
			{
				GUI.DrawTexture(CFitScreen.GetFitScreen(rect, false),TEX_STAR_OFF);
			}
			iNumber--;
			rect.x += rect.width;
		}
	}
}
