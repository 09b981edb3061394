/*
 * Draws cells of a sprite sheet split into columns by rows, scaled through CFitScreen, and uses
 * cells 0 to 9 as digits to draw number strings.
 */
using UnityEngine;

public class GUIOffset
{
	private Texture2D Tex;
	private int Columns;
	private int Rows;
	private Vector2 OffsetSize;
	private Vector2 ScaleSize;

	public GUIOffset(Texture2D strip, int columns, int rows)
	{
		Tex = strip;
		Columns = columns;
		Rows = rows;
		OffsetSize = new Vector2(strip.width / (float)columns, strip.height / (float)rows);
		ScaleSize = new Vector2(1, 1);
	}

	public void Darw(Vector2 pos, int index)
	{
		Rect rect = new Rect(pos.x, pos.y, OffsetSize.x * ScaleSize.x, OffsetSize.y * ScaleSize.y);
		// Cells count row by row from the top left, while texture coordinates start at the bottom,
		// hence 1 - (row + 1) / Rows. With 4 columns and 2 rows, index 5 is column 1, row 1,
		// giving u 0.25 and v 0.
		Rect texCoords = new Rect((index % Columns) / (float)Columns,
		                          1.0f - (index / Columns + 1) / (float)Rows,
		                          1.0f / Columns,
		                          1.0f / Rows);
		GUI.DrawTextureWithTexCoords(CFitScreen.GetFitScreen(rect), Tex, texCoords);
	}

	public bool Darw(string number, Vector2 pos, float spacing, Alignment align)
	{
		bool allNumber = true;
		float step = OffsetSize.x * ScaleSize.x + spacing;
		Vector2 charPos = pos;

		for( int i = 0; i < number.Length; i++ )
		{
			if( align == Alignment.LEFT )
			{
				charPos.x = pos.x + i * step;
			}
			else
			{
				// Any alignment other than LEFT puts the last character at pos.x and earlier ones
				// to its left: "123" with a step of 20 at x 100 lands at 60, 80 and 100. A
				// non-digit keeps its slot but makes the result false.
				charPos.x = pos.x - (number.Length - 1 - i) * step;
			}

			if( number[i] < '0' || number[i] > '9' )
			{
				allNumber = false;
				continue;
			}
			Darw(charPos, number[i] - '0');
		}
		return allNumber;
	}

	public int getMaxIndex()
	{
		return Columns * Rows - 1;
	}

	public void Scale(Vector2 scale)
	{
		ScaleSize = scale;
	}

	public float getDefaultOffsetSize_X()
	{
		return OffsetSize.x;
	}
}
