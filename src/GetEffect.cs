/*
 * Draws a persistent overlay of congratulation, new-item and bingo text textures and rarity stars.
 * The public enable and disable methods only set or clear flags, and OnGUI draws whatever is
 * flagged on every GUI pass until a disable call clears it. Awake keeps the object across scene
 * loads, so the flags survive a level change.
 */
using UnityEngine;

public class GetEffect : MonoBehaviour
{
	public Vector2 CongratuationPos = new Vector2(40.0f, 60.0f);
	public Vector2 YouGetItPos = new Vector2(90.0f, 160.0f);
	public Vector2 NewItemPos = new Vector2(320.0f, 240.0f);
	public Vector2 BingoPos = new Vector2(90.0f, 250.0f);
	public Vector2 RarityPos = new Vector2(112.0f, 320.0f);

	private bool isEffect;
	private bool isNewItem;
	private bool isBingo;
	private bool isRarity;
	private RARITY Rarity;

	void Awake()
	{
		DontDestroyOnLoad(this);
	}

	public void OnEnableEffect()
	{
		isEffect = true;
	}

	public void OnDisableEffect()
	{
		isEffect = false;
	}

	public void OnEnableNewItemEffect()
	{
		isNewItem = true;
	}

	public void OnDisableNewItemEffect()
	{
		isNewItem = false;
	}

	public void OnEnableBingoEffect()
	{
		isBingo = true;
	}

	public void OnDisableBingoEffect()
	{
		isBingo = false;
	}

	public void OnEnableShowRarity(RARITY rarity)
	{
		Rarity = rarity;
		isRarity = true;
	}

	public void OnDisableShowRarity()
	{
		isRarity = false;
	}

	void OnGUI()
	{
		// Depth -1 draws this overlay in front of GUI scripts left at the default depth 0.
		GUI.depth = -1;
		if (isEffect)
		{
			DrawText(TEXTURE.TEXT_CONGRATUATION, CongratuationPos);
			DrawText(TEXTURE.TEXT_YOUGETIT, YouGetItPos);
		}
		if (isNewItem)
		{
			DrawText(TEXTURE.TEX_NEW, NewItemPos);
		}
		if (isBingo)
		{
			DrawText(TEXTURE.TEX_COLLECTION_BINGOTEXT, BingoPos);
		}
		if (isRarity)
		{
			DarwStar.getInstace().Darw(RarityPos, (int)Rarity);
		}
	}

	private void DrawText(TEXTURE index, Vector2 pos)
	{
		Texture2D tex = GameManager.getInstance().getTexture(index);
		// Width and height come from the texture itself, so each position field sets only the
		// top-left corner.
		GUI.DrawTexture(CFitScreen.GetFitScreen(new Rect(pos.x, pos.y, tex.width, tex.height)), tex);
	}
}
