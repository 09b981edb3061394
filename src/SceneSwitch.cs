/*
 * Switches scenes behind a transition effect. LoadLevelAsync stores the target and starts the
 * GameManager effect, the OnEffectStartEvent message starts the asynchronous load, its completion
 * starts the closing effect, and OnEffectEndEvent unpauses the game. The static Instance is
 * whichever object ran Awake last.
 */
using UnityEngine;
using System.Collections;

public class SceneSwitch : MonoBehaviour
{
	private static SceneSwitch Instance;

	public Vector2 LoadingCenter = new Vector2(240.0f, 400.0f);

	private string LevelName;
	private bool ShowLoad;
	private bool isLoading;

	public static SceneSwitch getInstance()
	{
		return Instance;
	}

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(this);
	}

	public void LoadLevelAsync(string name, bool showLoad)
	{
		LevelName = name;
		ShowLoad = showLoad;
		GameManager.getInstance().StartEffect(gameObject);
	}

	void OnEffectStartEvent()
	{
		StartCoroutine(LoadLevel());
	}

	IEnumerator LoadLevel()
	{
		isLoading = true;
		AsyncOperation op = Application.LoadLevelAsync(LevelName);
		yield return op;
		isLoading = false;
		GameManager.getInstance().EndEffect(gameObject);
	}

	void OnEffectEndEvent()
	{
		GameManager.UnPause();
	}

	void OnGUI()
	{
		if (!isLoading || !ShowLoad)
		{
			return;
		}
		GUI.depth = -2;
		Texture2D tex = GameManager.getInstance().getTexture(TEXTURE.TEX_LOADING);
		// Centred on LoadingCenter: a 120 by 60 texture at (240, 400) gives the rect (180, 370,
		// 120, 60).
		Rect pos = new Rect(LoadingCenter.x - tex.width * 0.5f, LoadingCenter.y - tex.height * 0.5f, tex.width, tex.height);
		GUI.DrawTexture(CFitScreen.GetFitScreen(pos), tex);
	}
}
