/*
 * Draws bingo line overlays with OnGUI. Each rectangle in LinePos is shown when setLineEnable has
 * turned it on, tinted by setColor and scaled by CFitScreen. ActiveEffect blinks one line for
 * about a second and then sends OnBingoControlRequestEffectEnd to the sender.
 */
using UnityEngine;
using System.Collections;

public class BingoControl : MonoBehaviour
{
	public enum BINGOLINE
	{
		TOP,
		LEFT,
		BOTTOM,
		RIGHT,
		CENTER
	}

	/// <summary>
	/// Reference-screen rectangles in BINGOLINE order: the top, left, bottom and right bars, then
	/// the center square.
	/// </summary>
	public Rect[] LinePos =
	{
		new Rect(60.0f, 223.0f, 360.0f, 20.0f),
		new Rect(110.0f, 150.0f, 20.0f, 500.0f),
		new Rect(60.0f, 557.0f, 360.0f, 20.0f),
		new Rect(350.0f, 150.0f, 20.0f, 500.0f),
		new Rect(180.0f, 340.0f, 120.0f, 120.0f)
	};

	private bool[] LineEnable = new bool[5];
	private Color LineColor = Color.white;
	private Texture2D LineTex;

	private int EffectLine = -1;
	private int EffectFrame;

	void Awake()
	{
		LineTex = Resources.Load("BingoLine", typeof(Texture2D)) as Texture2D;
	}

	public void setLineEnable(BINGOLINE line, bool on)
	{
		LineEnable[(int)line] = on;
	}

	public void setColor(Color icolor)
	{
		LineColor = icolor;
	}

	public void ActiveEffect(BINGOLINE line, GameObject sender)
	{
		StartCoroutine(LineEffect(line, sender));
	}

	IEnumerator LineEffect(BINGOLINE line, GameObject sender)
	{
		EffectLine = (int)line;
		EffectFrame = 0;
		float time = 0.0f;
		while (time < 1.0f)
		{
			time += Time.deltaTime;
			EffectFrame++;
			yield return null;
		}
		EffectLine = -1;
		sender.SendMessage("OnBingoControlRequestEffectEnd");
	}

	void OnGUI()
	{
		GUI.color = LineColor;
		for (int i = 0; i < LinePos.Length; i++)
		{
			bool show = LineEnable[i];
			if (i == EffectLine)
			{
				// During the effect the line ignores LineEnable and alternates every 5 frames:
				// frames 0 to 4 are shown and frames 5 to 9 are hidden.
				show = (EffectFrame / 5) % 2 == 0;
			}
			if (show)
			{
				GUI.DrawTexture(CFitScreen.GetFitScreen(LinePos[i]), LineTex);
			}
		}
		GUI.color = Color.white;
	}
}
