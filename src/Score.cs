/*
 * Shows the player's totals screen: five labels slide in through a CMarquee, each with its number
 * drawn at a fixed distance to its right. Point effects animate over the labels. Start reads the
 * stored data array and fills in the derived values before OnGUI draws them. The back button, or
 * Escape, pauses the game and loads the title scene.
 */
using UnityEngine;

public class Score : CEffectEvent
{
	public Vector2[] StarPosArray;

	private CStarEffect[] StatObj;

	private CMarquee GUIMarquee;

	private GUIOffset GUINumber;

	private enum TEXT
	{
		TOTAL,
		TOTALGET,
		TOTALFAILED,
		PERCENT,
		TREASURES,
		MAX
	}

	public Rect Button_BackPos;

	public Rect[] ScorePosList;

	public Texture[] ScoreTexList;

	public float ValDistance;

	public Vector2 EndPos;

	private Rect TempValPos;

	private GUIStyle StyleBack = new GUIStyle();

	private GameObject go_GameManager;

	private Texture BG;

	private Rect BGPos;

	private float[] PlayerDateArray;

	private void Awake()
	{
		GameManager gameManager = GameManager.getInstance();
		// Textures are stored by TEXT index, which matches the order of values in PlayerDateArray.
		ScoreTexList = new Texture[(int)TEXT.MAX];
		ScoreTexList[(int)TEXT.TOTAL] = gameManager.getTexture(TEXTURE.TEX_SCROE_TOTAL);
		ScoreTexList[(int)TEXT.TOTALGET] = gameManager.getTexture(TEXTURE.TEX_SCROE_TOTALGET);
		ScoreTexList[(int)TEXT.TOTALFAILED] = gameManager.getTexture(TEXTURE.TEX_SCROE_FAILED);
		ScoreTexList[(int)TEXT.PERCENT] = gameManager.getTexture(TEXTURE.TEX_SCROE_PERCENT);
		ScoreTexList[(int)TEXT.TREASURES] = gameManager.getTexture(TEXTURE.TEX_SCROE_TREASURES);
		BG = gameManager.getTexture(TEXTURE.TEX_SCORE_BG);
		StyleBack.normal.background = gameManager.getTexture(TEXTURE.BTN_BACK);
		BGPos = new Rect(0f, 0f, Screen.width, Screen.height);
		GUIMarquee = new CMarquee(ref ScorePosList, EndPos, 50f, 0.5f);
		GUINumber = new GUIOffset(gameManager.getTexture(TEXTURE.NUMBER_SCORE), 10, 1);
		StatObj = new CStarEffect[StarPosArray.Length];
		for (int i = 0; i < StarPosArray.Length; i++)
		{
			StatObj[i] = new CStarEffect(gameManager.getTexture(TEXTURE.TEX_POINT));
			StatObj[i].setScale(2f);
		}
	}

	private void Start()
	{
		go_GameManager = GameObject.FindGameObjectWithTag("GameManager");
		// This hands the screen's own GameObject to the manager, found by tag.
		go_GameManager.GetComponent<GameManager>().EndEffect(gameObject);
		GUIMarquee.Start(false);
		PlayerDateArray = GameManager.cPlayerInfo.getDataArray();
		// Failed is total minus got, for example 30 - 22 = 8.
		PlayerDateArray[(int)TEXT.TOTALFAILED] = PlayerDateArray[(int)TEXT.TOTAL] - PlayerDateArray[(int)TEXT.TOTALGET];
		PlayerDateArray[(int)TEXT.TREASURES] = getTotalGetNumber();
		// The division is done in floats and the result is cut down to a whole number; 12
		// treasures out of 48 items gives 25.
		PlayerDateArray[(int)TEXT.PERCENT] = (int)(PlayerDateArray[(int)TEXT.TREASURES] / GameManager.getInstance().getItemList().Length * 100f);
	}

	private void Update()
	{
		for (int i = 0; i < StarPosArray.Length; i++)
		{
			StatObj[i].Update();
		}
		GUIMarquee.Update();
		// The w and a keys restart the marquee with true and with false.
		if (Input.GetKeyDown("w"))
		{
			GUIMarquee.Start(true);
		}
		if (Input.GetKeyDown("a"))
		{
			GUIMarquee.Start(false);
		}
	}

	private void OnGUI()
	{
		if (Debug.isDebugBuild)
		{
			// Only in debug builds is the background kept matched to the current screen size on
			// each pass.
			BGPos.xMax = Screen.width;
			BGPos.yMax = Screen.height;
		}
		GUI.DrawTexture(BGPos, BG);
		// ScorePosList drives the loop, so it must not be longer than ScoreTexList or
		// PlayerDateArray.
		for (int i = 0; i < ScorePosList.Length; i++)
		{
			GUI.Label(CFitScreen.GetFitScreen(ScorePosList[i]), ScoreTexList[i]);
			TempValPos = ScorePosList[i];
			TempValPos.x += ValDistance;
			GameManager.Temp_v2.x = TempValPos.x;
			GameManager.Temp_v2.y = TempValPos.y;
			GUINumber.Darw(((int)PlayerDateArray[i]).ToString(), GameManager.Temp_v2, 0f, Alignment.RIGHT);
		}
		if (GUI.Button(CFitScreen.GetFitScreen(Button_BackPos, true), string.Empty, StyleBack) || Input.GetKeyDown(KeyCode.Escape))
		{
			// Once the back action has paused the game, later clicks or Escape presses do nothing.
			if (GameManager.IsPause())
			{
				return;
			}
			SceneSwitch.getInstance().LoadLevelAsync("Title", false);
			SoundManager.getInstance().PlaySE(SE.SE_BACK);
			GameManager.Pause();
		}
		for (int j = 0; j < StarPosArray.Length; j++)
		{
			StatObj[j].Darw(StarPosArray[j]);
		}
	}

	private int getTotalGetNumber()
	{
		int count = 0;
		// Counts the item kinds with any nonzero count, so a kind held five times still counts
		// once.
		foreach (int number in GameManager.n_ItemNumber)
		{
			if (number != 0)
			{
				count++;
			}
		}
		return count;
	}

	private void OnEffectStartEvent()
	{
		Application.LoadLevelAsync("Title");
	}
}
