// Plain stand-in for the Unity engine (no physics simulation, no renderer): immediate GUI that logs what it draws, textures, fonts.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object
	{
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public Font font;
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Does nothing here, unlike Unity, which rotates the GUI matrix so that later GUI drawing
		/// turns around the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
		}
	}

	public static class GUI
	{
		public static bool enabled = true;
		public static Color color = Color.white;
		/// <summary>
		/// Stored but never read in this stub, while Unity uses it to order the OnGUI drawing of
		/// different scripts.
		/// </summary>
		public static int depth;

		public static void DrawTexture(Rect position, Texture image)
		{
			Draw(image, "", position);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			int cell = texCoords.width == 0f ? 0 : Mathf.RoundToInt(texCoords.x / texCoords.width);
			Draw(image, "[" + cell + "]", position);
		}

		public static void Label(Rect position, Texture image)
		{
			Draw(image, "", position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.Drawn.Add("label " + text + " " + Mathf.RoundToInt(position.x) + " " + Mathf.RoundToInt(position.y));
		}

		// Buttons that took the press: enabled, under the press point.
		internal static List<string> hot = new List<string>();

		// True on the release frame when an enabled button took the press and the release lies inside.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			string name = LogButton(position, text, style);
			if (enabled && Input.down && position.Contains(Input.pressX, Input.pressY))
			{
				hot.Add(name);
			}
			return enabled && Input.up && hot.Contains(name) && position.Contains(Input.guiX, Input.guiY);
		}

		// True on every frame the mouse is held inside.
		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			LogButton(position, text, style);
			return enabled && Input.held && position.Contains(Input.guiX, Input.guiY);
		}

		private static void Draw(Texture image, string cell, Rect r)
		{
			if ((object)image == null)
			{
				return;
			}
			string line = "draw " + image.name + cell + " " + Nums(r);
			if (color.a < 1f)
			{
				line += " a=" + color.a.ToString("0.00", CultureInfo.InvariantCulture);
			}
			Engine.Drawn.Add(line);
		}

		private static string LogButton(Rect r, string text, GUIStyle style)
		{
			string name = style != null && (object)style.normal.background != null ? style.normal.background.name : text;
			Engine.Drawn.Add("button " + name + " " + Nums(r) + (enabled ? "" : " disabled"));
			Engine.buttons.Add(new Engine.DrawnButton { name = name, rect = r });
			return name;
		}

		private static string Nums(Rect r)
		{
			return Mathf.RoundToInt(r.x) + " " + Mathf.RoundToInt(r.y) + " " + Mathf.RoundToInt(r.width) + " " + Mathf.RoundToInt(r.height);
		}
	}
}
