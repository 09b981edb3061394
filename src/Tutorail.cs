/*
 * Shows the tutorial pages as full-screen images in a horizontal strip, one screen width apart,
 * shifted by the TouchMove swipe offset. Start sets TouchMove to one page per screen width with a
 * page range of 0 to the last texture. Pulsing arrows show whether there are pages to the left or
 * right. The back button or Escape returns to the title scene.
 */
using UnityEngine;

public class Tutorail : MonoBehaviour
{
	public Rect Button_Menu;

	public GUIStyle Style_Menu;

	public Texture2D[] TextureArray;

	private Rect DefPosition;

	public Rect Position;

	public Rect Button_Back;

	private GUIStyle StyleBack = new GUIStyle();

	public Rect ArrowRect_LEFT;

	public Texture2D Arrow_LEFT;

	private CScaleEffect FadoutArrow_L;

	public Rect ArrowRect_RIGHT;

	public Texture2D Arrow_RIGHT;

	private CScaleEffect FadoutArrow_R;

	private void Awake()
	{
		// The screen size is taken once, at Awake, as the rect of the first page.
		DefPosition = new Rect(0f, 0f, Screen.width, Screen.height);
		Position = DefPosition;
		Style_Menu.normal.background = GameManager.getInstance().getTexture(TEXTURE.TEX_MENU);
		StyleBack.normal.background = GameManager.getInstance().getTexture(TEXTURE.BTN_BACK);
		Arrow_LEFT = GameManager.getInstance().getTexture(TEXTURE.TEX_PAGEARROW_L);
		Arrow_RIGHT = GameManager.getInstance().getTexture(TEXTURE.TEX_PAGEARROW_R);
		FadoutArrow_L = new CScaleEffect(Arrow_LEFT);
		FadoutArrow_L.setRepeat(true);
		FadoutArrow_L.setIntervalTime(1f);
		FadoutArrow_L.setScale(0.5f);
		FadoutArrow_R = new CScaleEffect(Arrow_RIGHT);
		FadoutArrow_R.setRepeat(true);
		FadoutArrow_R.setIntervalTime(1f);
		FadoutArrow_R.setScale(0.5f);
	}

	private void Start()
	{
		SoundManager.getInstance().SetBGM(SE.BGM_COLLECTION);
		TouchMove.SpaceSize = Screen.width;
		TouchMove.PageRange = new Vector2(0f, TextureArray.Length - 1);
		TouchMove.SetMode(TouchMove.MODE.FIXED);
		TouchMove.Reset();
		FadoutArrow_L.Active();
		FadoutArrow_R.Active();
	}

	private void Update()
	{
		FadoutArrow_L.Update();
		FadoutArrow_R.Update();
		// TouchMove's pause state follows GameManager's on every frame, so no swipes register
		// while a scene load is pending.
		if (GameManager.IsPause())
		{
			TouchMove.Pause();
		}
		else
		{
			TouchMove.UnPause();
		}
	}

	private void OnGUI()
	{
		// Position is rebuilt from DefPosition on each pass, so the offset is not added twice.
		Position = DefPosition;
		Position.x += TouchMove.getValue();
		for (int i = 0; i < TextureArray.Length; i++)
		{
			GUI.DrawTexture(Position, TextureArray[i]);
			Position.x += Screen.width;
		}
		// The page is compared with a minus sign; with 3 pages the range is (0, 2), so the left
		// arrow is hidden at the first page and the right arrow at the third.
		if (-TouchMove.getPage() != TouchMove.PageRange.x)
		{
			FadoutArrow_L.Darw(ArrowRect_LEFT);
		}
		if (-TouchMove.getPage() != TouchMove.PageRange.y)
		{
			FadoutArrow_R.Darw(ArrowRect_RIGHT);
		}
		// The pause is tested first, so while paused the back button is not drawn at all.
		if (!GameManager.IsPause() && (GUI.Button(CFitScreen.GetFitScreen(Button_Back, true), string.Empty, StyleBack) || Input.GetKeyDown(KeyCode.Escape)))
		{
			SoundManager.getInstance().PlaySE(SE.SE_BACK);
			GameManager.Pause();
			SceneSwitch.getInstance().LoadLevelAsync("Title", false);
		}
	}
}
