/*
 * Draws the title background, loaded at Start, into the screen-fitted tex_pos.
 */
using UnityEngine;

public class TitleBG : MonoBehaviour
{
	private Texture tex_background;

	public Rect tex_pos;

	private void Start()
	{
		tex_background = GameManager.getInstance().getTexture(TEXTURE.TITLE_BG);
	}

	private void OnGUI()
	{
		GUI.DrawTexture(CFitScreen.GetFitScreen(tex_pos), tex_background);
	}
}
