/*
 * Settings menu that survives scene loads and is drawn over any scene while active. SwitchConfig
 * opens or closes it and pauses or unpauses GameManager to match. OnGUI stacks buttons downward
 * from ButtonPos, and each DrawButton call advances by ButtonSpace, so a button that is left out
 * moves the later ones up.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour
{
	/// <summary>
	/// Static so that SwitchConfig and isActive work without a reference; Awake resets it to
	/// closed.
	/// </summary>
	private static bool bActive;

	public Rect BoxPos = new Rect(60.0f, 160.0f, 360.0f, 480.0f);
	public Rect ButtonPos = new Rect(90.0f, 190.0f, 300.0f, 60.0f);
	public float ButtonSpace = 70.0f;

	private GUIStyle Style = new GUIStyle();
	private Rect TempPos;

	public static bool isActive()
	{
		return bActive;
	}

	public static void SwitchConfig(bool on)
	{
		bActive = on;
		if (on)
		{
			GameManager.Pause();
		}
		else
		{
			GameManager.UnPause();
		}
	}

	void Awake()
	{
		bActive = false;
		DontDestroyOnLoad(this);
	}

	void OnGUI()
	{
		if (!bActive)
		{
			return;
		}
		// A depth of -1 draws the menu above GUI at the default depth of 0.
		GUI.depth = -1;
		SoundManager sound = SoundManager.getInstance();
		GUI.DrawTexture(CFitScreen.GetFitScreen(BoxPos), GameManager.getInstance().getTexture(TEXTURE.TEX_CONFIGBOX));
		TempPos = ButtonPos;

		bool press;
		// The BGM and SE buttons show the textures for their current mute state and toggle that
		// state when pressed.
		if (sound.isBGMMute())
		{
			press = DrawButton(TEXTURE.TEX_CONFIGBGMOFF, TEXTURE.TEX_CONFIGBGMOFFDOWN);
		}
		else
		{
			press = DrawButton(TEXTURE.TEX_CONFIGBGMON, TEXTURE.TEX_CONFIGBGMONDOWN);
		}
		if (press)
		{
			sound.PlaySE(SE.SE_SELECT);
			sound.SwitchBGMMute();
		}

		if (sound.isSEMute())
		{
			press = DrawButton(TEXTURE.TEX_CONFIGSEOFF, TEXTURE.TEX_CONFIGSEOFFDOWN);
		}
		else
		{
			press = DrawButton(TEXTURE.TEX_CONFIGSEON, TEXTURE.TEX_CONFIGSEONDOWN);
		}
		if (press)
		{
			sound.PlaySE(SE.SE_SELECT);
			sound.SwitchSEMute();
		}

		if (InAppPurchases.getInstance() != null)
		{
			if (DrawButton(TEXTURE.TEX_CONFIG_IGB, TEXTURE.TEX_CONFIG_IGBDOWN))
			{
				sound.PlaySE(SE.SE_SELECT);
				SwitchConfig(false);
				InAppPurchases.getInstance().Active(false);
			}
		}

		if (GameObject.FindGameObjectWithTag("SceneManager") != null)
		{
			if (DrawButton(TEXTURE.TEX_CONFIGBACKTITLE, TEXTURE.TEX_CONFIGBACKTITLEDOWN))
			{
				sound.PlaySE(SE.SE_SELECT);
				SwitchConfig(false);
				// SwitchConfig(false) has just unpaused the game, so it is paused again while the
				// title scene loads.
				GameManager.Pause();
				SceneSwitch.getInstance().LoadLevelAsync("Title", false);
			}
		}

		if (DrawButton(TEXTURE.TEX_CONFIGEXIT, TEXTURE.TEX_CONFIGEXITDOWN))
		{
			sound.PlaySE(SE.SE_SELECT);
			Application.Quit();
		}

		// Escape also closes the menu.
		if (DrawButton(TEXTURE.TEX_CONFIGBACK, TEXTURE.TEX_CONFIGBACKDOWN) || Input.GetKeyDown(KeyCode.Escape))
		{
			sound.PlaySE(SE.SE_SELECT);
			SwitchConfig(false);
		}
	}

	private bool DrawButton(TEXTURE normal, TEXTURE down)
	{
		Style.normal.background = GameManager.getInstance().getTexture(normal);
		Style.active.background = GameManager.getInstance().getTexture(down);
		bool result = GUI.Button(CFitScreen.GetFitScreen(TempPos), string.Empty, Style);
		TempPos.y += ButtonSpace;
		return result;
	}
}
