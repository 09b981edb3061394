// Plain stand-in for the Unity engine (no physics simulation, no renderer): mouse and keys as the typed commands set them each frame.
using System;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Menu = 319
	}

	public static class Input
	{
		// Mouse in GUI coordinates (origin top-left); press point of the current press.
		internal static float guiX, guiY, prevX, pressX, pressY;
		internal static bool down, held, up;
		internal static KeyCode key;

		public static Vector3 mousePosition
		{
			get { return new Vector3(guiX, Screen.height - guiY, 0f); }
		}

		public static bool GetButton(string buttonName)
		{
			return buttonName == "Fire1" && held;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return buttonName == "Fire1" && down;
		}

		public static bool GetButtonUp(string buttonName)
		{
			return buttonName == "Fire1" && up;
		}

		public static float GetAxis(string axisName)
		{
			return axisName == "Mouse X" ? (guiX - prevX) * 0.1f : 0f;
		}

		public static bool GetKeyDown(KeyCode keyCode)
		{
			return keyCode != KeyCode.None && key == keyCode;
		}

		public static bool GetKeyDown(string name)
		{
			KeyCode k;
			return Enum.TryParse(name, true, out k) && GetKeyDown(k);
		}

		// One frame's input: the mouse at (x, y) pressed / held / released, a key down; a press starts without a move.
		internal static void Apply(float x, float y, bool isDown, bool isHeld, bool isUp, KeyCode k)
		{
			prevX = guiX;
			guiX = x;
			guiY = y;
			down = isDown;
			held = isHeld;
			up = isUp;
			key = k;
			if (isDown)
			{
				prevX = x;
				pressX = x;
				pressY = y;
				GUI.hot.Clear();
			}
		}

		internal static void Clear()
		{
			guiX = guiY = prevX = pressX = pressY = 0f;
			GUI.hot.Clear();
			down = held = up = false;
			key = KeyCode.None;
		}
	}
}
