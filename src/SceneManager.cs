/*
 * Runs the main game scene. Start sets the background music, loads the money and timer textures
 * and digit strips, then instantiates one item per entry of GameManager's in-game list on a
 * four-wide grid. Every frame, Update asks GameManager for the time until the next coin, and OnGUI
 * draws the money, that countdown and a menu button. Shuffle and OnCreateNewItem rebuild or add
 * item objects, keeping ItemList in step with what is on the field.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SceneManager : MonoBehaviour
{
	public static bool toCollectiom;

	public Rect Rect_MoneyBox = new Rect(10f, 10f, 160f, 60f);
	public Vector2 MoneyNumber_Pos = new Vector2(130f, 25f);
	public Rect Rect_TimerBox = new Rect(310f, 10f, 160f, 60f);
	public Vector2 TimeNumber_Pos = new Vector2(430f, 25f);
	public Rect Rect_Menu = new Rect(200f, 10f, 80f, 60f);

	private List<GameObject> ItemList = new List<GameObject>();
	private GUIOffset MoneyNumber;
	private GUIOffset TimeNumber;
	private GUIStyle Style_Menu;
	private Texture2D tex_MoneyBox;
	private Texture2D tex_TimerBox;
	private TimeSpan TimeLeft;

	void Start()
	{
		GameManager gamemanager = GameManager.getInstance();
		SoundManager.getInstance().SetBGM(SE.BGM_MAIN);

		tex_MoneyBox = gamemanager.getTexture(TEXTURE.TEX_MONEYBOX);
		tex_TimerBox = gamemanager.getTexture(TEXTURE.TEX_TIMERBOX);
		MoneyNumber = new GUIOffset(gamemanager.getTexture(TEXTURE.NUMBER_MONEY), 10, 1);
		TimeNumber = new GUIOffset(gamemanager.getTexture(TEXTURE.NUMBER_TIME), 10, 1);
		Style_Menu = new GUIStyle();
		Style_Menu.normal.background = gamemanager.getTexture(TEXTURE.TEX_MENU);

		PutItems();
	}

	void Update()
	{
		TimeLeft = GameManager.getInstance().UpdateTime2Coin();
	}

	void OnGUI()
	{
		GUI.DrawTexture(CFitScreen.GetFitScreen(Rect_MoneyBox), tex_MoneyBox);
		MoneyNumber.Darw(GameManager.Money.ToString(), MoneyNumber_Pos, 0f, Alignment.RIGHT);

		GUI.DrawTexture(CFitScreen.GetFitScreen(Rect_TimerBox), tex_TimerBox);
		// Shown as four digits, minutes then seconds: 3 min 7 s becomes "0307". Whole hours are
		// dropped from the display.
		TimeNumber.Darw(TimeLeft.Minutes.ToString("00") + TimeLeft.Seconds.ToString("00"), TimeNumber_Pos, 0f, Alignment.RIGHT);

		// GUI.Button is evaluated first, so a press is still taken by the button while paused; the
		// pause only stops the config panel from opening.
		if( GUI.Button(CFitScreen.GetFitScreen(Rect_Menu), "", Style_Menu) && !GameManager.IsPause() )
		{
			SoundManager.getInstance().PlaySE(SE.SE_SELECT);
			GameConfig.SwitchConfig(true);
		}
	}

	private void PutItems()
	{
		int[] itemInGame = GameManager.getInstance().getItemInGameList();
		for( int i = 0; i < itemInGame.Length; i++ )
		{
			CreateItem(itemInGame[i], i);
		}
	}

	private void CreateItem(int index, int slot)
	{
		GameObject item = (GameObject)Instantiate(GameManager.getInstance().getItemList()[index]);
		// Grid of four columns and rows 0.9 apart: slot 9 is column 1, row 2, at (-0.45, 2, 0.9).
		item.transform.position = new Vector3(-1.35f + (slot % 4) * 0.9f, 2.0f, -0.9f + (slot / 4) * 0.9f);
		ItemList.Add(item);
	}

	void OnCreateNewItem(int index)
	{
		int[] itemInGame = GameManager.getInstance().getItemInGameList();
		for( int i = 0; i < itemInGame.Length; i++ )
		{
			if( itemInGame[i] == index )
			{
				// Only the first slot holding this index gets a new object.
				CreateItem(index, i);
				return;
			}
		}
	}

	public void DestroyItem(GameObject item)
	{
		Destroy(item);
		ItemList.Remove(item);
	}

	public IEnumerator Shuffle()
	{
		// Every item object is destroyed before the list is cleared, so no old object stays on the
		// field.
		foreach( GameObject item in ItemList )
		{
			Destroy(item);
		}
		ItemList.Clear();

		GameManager gamemanager = GameManager.getInstance();
		int[] itemInGame = new int[10];
		for( int i = 0; i < itemInGame.Length; i++ )
		{
			itemInGame[i] = (int)gamemanager.getItemIndexUseItemTable();
		}
		gamemanager.RegistItemInGameList(itemInGame);

		yield return new WaitForSeconds(1f);

		PutItems();
		gamemanager.SavePlayerInfo();
	}

	void AddMoneyMessage()
	{
		SoundManager.getInstance().PlaySE(SE.SE_ADDMONEY);
	}
}

