/*
 * Builds and runs the title menu: one column of four buttons slides in through one CMarquee, a
 * second group of two buttons slides in through another, and rotating star and game-name sprites
 * plus point effects animate on top. Awake loads every texture, then sizes the button rects and
 * creates the effects. Update advances these animations each frame. OnGUI draws the screen through
 * Android_Draw. A button click goes through LoadLevel, which sets the global GameManager pause
 * that disables the menu until OnEffectEndEvent lifts it.
 */
using UnityEngine;

public class Menu_Button : CEffectEvent
{
	/// <summary>
	/// BTN_ABOUT and BTN_SCROE restart at 0 and 1 because they index Position_Other, while the
	/// first four index Position.
	/// </summary>
	private enum RECT
	{
		BTN_ARCADE,
		BTN_COLLECTION,
		BTN_TUTORIAL,
		BTN_CONFIG,
		BTN_ABOUT = 0,
		BTN_SCROE = 1
	}

	private enum STYTLE
	{
		BTN_START,
		BTN_COLLECTION,
		BTN_TUTORIAL,
		BTN_CONFIG,
		BTN_ABOUT,
		BTN_SCORE,
		MAX
	}

	public float Angle;

	public Rect Pos;

	public Vector2[] StarPosArray;

	public Vector2 StarPos;

	public Rect GameNamePos;

	/// <summary>
	/// One star effect per StarPosArray entry, so Update and Android_Draw can walk both arrays with
	/// the same index.
	/// </summary>
	private CStarEffect[] StatObj;

	private CRotateEffect RotStar;

	private CRotateEffect RotNameTex;

	public Rect[] Position;

	private CMarquee PositionMarquee;

	public Vector2 EndPositionMarquee;

	private GUIStyle[] Style;

	public GUIOffset MoneyNumber;

	public Vector2 MoneyNumber_Pos;

	private Texture tex_background;

	public Rect tex_pos;

	public GUIOffset Timer;

	public Rect[] Position_Other;

	private CMarquee PositionMarquee_Other;

	public Vector2 EndPositionMarquee_Other;

	private void Awake()
	{
		GameManager gameManager = GameManager.getInstance();
		MoneyNumber = new GUIOffset(gameManager.getTexture(TEXTURE.NUMBER_MONEY), 10, 1);
		tex_background = gameManager.getTexture(TEXTURE.TITLE_BG);
		Style = new GUIStyle[(int)STYTLE.MAX];
		for (int i = 0; i < (int)STYTLE.MAX; i++)
		{
			Style[i] = new GUIStyle();
		}
		Style[(int)STYTLE.BTN_START].normal.background = gameManager.getTexture(TEXTURE.TITLE_BUTTON_START);
		Style[(int)STYTLE.BTN_START].active.background = gameManager.getTexture(TEXTURE.TITLE_BUTTONDOWN_START);
		Style[(int)STYTLE.BTN_COLLECTION].normal.background = gameManager.getTexture(TEXTURE.TITLE_BUTTON_COLLECTION);
		Style[(int)STYTLE.BTN_COLLECTION].active.background = gameManager.getTexture(TEXTURE.TITLE_BUTTONDOWN_COLLECTION);
		Style[(int)STYTLE.BTN_TUTORIAL].normal.background = gameManager.getTexture(TEXTURE.TITLE_BUTTON_TUTORAIL);
		Style[(int)STYTLE.BTN_TUTORIAL].active.background = gameManager.getTexture(TEXTURE.TITLE_BUTTONDOWN_TUTORAIL);
		Style[(int)STYTLE.BTN_CONFIG].normal.background = gameManager.getTexture(TEXTURE.TITLE_BUTTON_CONFIG);
		Style[(int)STYTLE.BTN_CONFIG].active.background = gameManager.getTexture(TEXTURE.TITLE_BUTTONDOWN_CONFIG);
		Style[(int)STYTLE.BTN_ABOUT].normal.background = gameManager.getTexture(TEXTURE.TITLE_BTN_ABOUT);
		Style[(int)STYTLE.BTN_ABOUT].active.background = gameManager.getTexture(TEXTURE.TITLE_BTNDOWN_ABOUT);
		Style[(int)STYTLE.BTN_SCORE].normal.background = gameManager.getTexture(TEXTURE.TITLE_BUTTON_SCORE);
		Style[(int)STYTLE.BTN_SCORE].active.background = gameManager.getTexture(TEXTURE.TITLE_BUTTONDOWN_SCORE);
		// The vertical position of the rotating star is fixed here, before RotStar is built from
		// StarPos.
		StarPos.y = 318f;
		PositionMarquee_Other = new CMarquee(ref Position_Other, EndPositionMarquee_Other, 20f, 0.2f);
		for (int j = 0; j < Position_Other.Length; j++)
		{
			// Every rect in both button arrays takes the size of the start button's normal
			// texture, whatever was set on it before.
			Position_Other[j].width = Style[(int)STYTLE.BTN_START].normal.background.width;
			Position_Other[j].height = Style[(int)STYTLE.BTN_START].normal.background.height;
		}
		StatObj = new CStarEffect[StarPosArray.Length];
		for (int k = 0; k < StarPosArray.Length; k++)
		{
			StatObj[k] = new CStarEffect(gameManager.getTexture(TEXTURE.TEX_POINT));
			StatObj[k].setScale(2f);
		}
		RotStar = new CRotateEffect(StarPos, gameManager.getTexture(TEXTURE.TEX_STAR), CRotateEffect.MODE.KEEPROTATE);
		RotStar.setProportional(true);
		RotNameTex = new CRotateEffect(new Vector2(GameNamePos.x, GameNamePos.y), gameManager.getTexture(TEXTURE.TEX_GAMENAME), CRotateEffect.MODE.SWING);
		RotNameTex.setProportional(true);
		PositionMarquee = new CMarquee(ref Position, EndPositionMarquee, 20f, 0.2f);
		for (int l = 0; l < Position.Length; l++)
		{
			Position[l].width = Style[(int)STYTLE.BTN_START].normal.background.width;
			Position[l].height = Style[(int)STYTLE.BTN_START].normal.background.height;
		}
	}

	private void Start()
	{
		SoundManager.getInstance().SetBGM(SE.BGM_TITLE);
		PositionMarquee.Start(false);
		PositionMarquee_Other.Start(false);
	}

	private void Update()
	{
		PositionMarquee.Update();
		PositionMarquee_Other.Update();
		// Escape quits the game only while the config panel is closed.
		if (!GameConfig.isActive() && Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		for (int i = 0; i < StarPosArray.Length; i++)
		{
			StatObj[i].Update();
		}
		RotStar.Update();
		RotNameTex.Update();
		GameManager.getInstance().UpdateTime2Coin();
	}

	private void OnGUI()
	{
		Android_Draw();
	}

	private void LoadLevel(string name, bool ShowLoad)
	{
		// The pause check drops extra clicks once a load has begun, so the scene is requested only
		// once.
		if (!GameManager.IsPause())
		{
			SoundManager.getInstance().PlaySE(SE.SE_SELECT);
			GameManager.Pause();
			PositionMarquee.Start(true);
			PositionMarquee_Other.Start(true);
			SceneSwitch.getInstance().LoadLevelAsync(name, ShowLoad);
		}
	}

	private void OnEffectEndEvent()
	{
		// Lifting the pause makes GUI.enabled true again in Android_Draw, so the buttons respond
		// again.
		GameManager.UnPause();
	}

	private void Android_Draw()
	{
		GUI.DrawTexture(CFitScreen.GetFitScreen(tex_pos), tex_background);
		// While paused, every button is drawn disabled.
		GUI.enabled = !GameManager.IsPause();
		// The else-if chain handles at most one button per GUI pass; once one fires, the buttons
		// after it are not drawn in that pass.
		if (GUI.Button(CFitScreen.GetFitScreen(Position[(int)RECT.BTN_ARCADE]), string.Empty, Style[(int)STYTLE.BTN_START]))
		{
			LoadLevel("MainGame", true);
		}
		else if (GUI.Button(CFitScreen.GetFitScreen(Position[(int)RECT.BTN_COLLECTION]), string.Empty, Style[(int)STYTLE.BTN_COLLECTION]))
		{
			LoadLevel("Collection", true);
		}
		else if (GUI.Button(CFitScreen.GetFitScreen(Position[(int)RECT.BTN_TUTORIAL]), string.Empty, Style[(int)STYTLE.BTN_TUTORIAL]))
		{
			LoadLevel("Tutorail", false);
		}
		else if (GUI.Button(CFitScreen.GetFitScreen(Position[(int)RECT.BTN_CONFIG]), string.Empty, Style[(int)STYTLE.BTN_CONFIG]) || Input.GetKeyDown(KeyCode.Menu))
		{
			if (GameManager.IsPause())
			{
				return;
			}
			GameConfig.SwitchConfig(true);
			SoundManager.getInstance().PlaySE(SE.SE_SELECT);
		}
		else if (GUI.Button(CFitScreen.GetFitScreen(Position_Other[(int)RECT.BTN_SCROE]), string.Empty, Style[(int)STYTLE.BTN_SCORE]))
		{
			LoadLevel("Score", false);
		}
		else if (GUI.Button(CFitScreen.GetFitScreen(Position_Other[(int)RECT.BTN_ABOUT]), string.Empty, Style[(int)STYTLE.BTN_ABOUT]))
		{
			LoadLevel("About", false);
		}
		// The money count is placed relative to the arcade button, so it slides with the marquee;
		// MoneyNumber_Pos (10, 5) with the button at (100, 200) draws at (110, 205).
		GameManager.Temp_v2.x = MoneyNumber_Pos.x + Position[(int)RECT.BTN_ARCADE].x;
		GameManager.Temp_v2.y = MoneyNumber_Pos.y + Position[(int)RECT.BTN_ARCADE].y;
		MoneyNumber.Darw(GameManager.Money.ToString(), GameManager.Temp_v2, 0f, Alignment.RIGHT);
		RotNameTex.Darw();
		for (int i = 0; i < StarPosArray.Length; i++)
		{
			StatObj[i].Darw(StarPosArray[i]);
		}
		// The position is set again on every draw, so a change to StarPos shows on the next frame.
		RotStar.SetPosition(StarPos);
		RotStar.Darw();
	}
}
