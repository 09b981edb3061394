/*
 * A static horizontal pager. While the button is held, Value follows the pointer, moving one
 * SpaceSize per full screen width of drag. On release, Teaget snaps to the nearest page, pushed by
 * the last frame's move times PowerVal. Otherwise Value eases toward Teaget. Pages are negative:
 * Value stays within -PageRange.y to -PageRange.x times SpaceSize.
 */
using UnityEngine;

public class TouchMove : MonoBehaviour
{
	public enum MODE
	{
		FIXED,
	}

	public static float SpaceSize = 1;
	public static Vector2 PageRange;
	public static float PowerVal = 1;

	private static MODE Mode;
	private static float Value;
	private static float Teaget;
	private static float Velocity;
	private static float LastMove;
	private static float LastMouseX;
	private static bool Drag;
	private static bool Paused;

	public static void SetMode(MODE mode)
	{
		Mode = mode;
	}

	public static void Reset()
	{
		Value = 0;
		Teaget = 0;
		Velocity = 0;
		LastMove = 0;
		Drag = false;
		Paused = false;
	}

	public static void Pause()
	{
		Paused = true;
		Drag = false;
	}

	public static void UnPause()
	{
		Paused = false;
	}

	public static float getValue()
	{
		return Value;
	}

	public static float getCorrectionTeaget()
	{
		return Teaget;
	}

	public static int getPage()
	{
		return (int)Mathf.Round(Value / SpaceSize);
	}

	void Update()
	{
		if( Input.GetButtonDown("Fire1") && !Paused )
		{
			Drag = true;
			LastMove = 0;
			LastMouseX = Input.mousePosition.x;
		}

		if( !Drag )
		{
			Value = Mathf.SmoothDamp(Value, Teaget, ref Velocity, 0.1f);
			if( Mathf.Abs(Teaget - Value) < SpaceSize * 0.001f )
			{
				Value = Teaget;
				Velocity = 0;
			}
			return;
		}

		if( Input.GetButton("Fire1") )
		{
			LastMove = (Input.mousePosition.x - LastMouseX) * SpaceSize / Screen.width;
			LastMouseX = Input.mousePosition.x;
			Value = Mathf.Clamp(Value + LastMove, -PageRange.y * SpaceSize, -PageRange.x * SpaceSize);
		}

		if( Input.GetButtonUp("Fire1") )
		{
			Drag = false;
			// E.g. with SpaceSize 1, Value -1.4 and a last move of -0.2 round to page -2, and the
			// clamp then keeps -page within PageRange.
			float page = Mathf.Round((Value + LastMove * PowerVal) / SpaceSize);
			page = -Mathf.Clamp(-page, PageRange.x, PageRange.y);
			Teaget = page * SpaceSize;
		}
	}
}
