/*
 * Shows a scrolling credits screen over a full-screen background. Awake puts the text origin just
 * below the bottom edge and picks a smaller font for 320-pixel-wide screens. Update moves that
 * origin upward by elapsed time. OnGUI draws each title with its group of names and wraps the
 * block back to the bottom once it has scrolled past the top. The back button or Escape plays a
 * sound, pauses the game and loads the title scene.
 */
using UnityEngine;

public class About : MonoBehaviour {
	
	public string TitleSceneName;
	public float TitleSpace;
	public float NameSpace;
	/// <summary>
	/// Marker entry in Name that ends one title's group. For example, Name = {a, b, marker, c} with
	/// two titles puts a and b under Title[0] and c under Title[1].
	/// </summary>
	public string equals;
	public Texture2D Background;	
	public string[] Title;
	public string[] Name;
	public GUIStyle TextStyle;
	Rect screensize;
	
	Rect TextPosition;
	public Rect Button_MenuList_Back;
	GUIStyle StyleBack = new GUIStyle();
	
	void Awake()
	{
		screensize = new Rect (0, 0, Screen.width , Screen.height);
		TextPosition = new Rect (0,Screen.height,Screen.width,200);
		StyleBack.normal.background = GameManager.getInstance().getTexture(TEXTURE.BTN_BACK);
		
	    if ( Screen.width == 320)
	    {
		    TextStyle.font = Resources.Load("Font/times_320", typeof(Font)) as Font;
		}
		else
		{
			TextStyle.font = Resources.Load("Font/times", typeof(Font)) as Font;
		}
	}
	void Start()
	{
	}
	// Update is called once per frame
	void Update () 
	{
		TextPosition.y -= 2.5f * GameManager.getElapsedTime();  
	}
	
	void OnGUI()
	{	
	    // i is declared outside the title loop so each group continues where the previous one
	    // stopped. The i++ after the inner loop steps over the marker entry.
	    int i = 0;
		GUI.DrawTexture (screensize, Background);
		Rect TPosition = TextPosition;
		for(int j = 0; j < Title.Length; j++)
		{
			// Title
	    	GUI.Label(TPosition,Title[j].ToString(),TextStyle);
		    TPosition.y += NameSpace;
			
			// Name
			for(; i < Name.Length; i++)
			{
		    	if(Name[i].Equals( equals ) ) break;			
		    	GUI.Label(TPosition,Name[i].ToString(),TextStyle);
		    	TPosition.y += NameSpace;
		    }
			
			i++;
		    TPosition.y += TitleSpace;
        }
	    
		// After the loop TPosition.y is the bottom of the whole block, so the reset happens only
		// once every line has scrolled above the top.
		if( TPosition.y < -TitleSpace)
		{
			TextPosition.y = Screen.height;
		}
		
	    if( GUI.Button(CFitScreen.GetFitScreen(Button_MenuList_Back, true), "",StyleBack) || Input.GetKeyDown(KeyCode.Escape))
	    {
			// Pause is set before the async load, so a second press during loading returns here
			// without loading again.
			if(GameManager.IsPause())
				return;
			
		    SoundManager.getInstance().PlaySE(SE.SE_BACK);
		    GameManager.Pause();
		
		    SceneSwitch.getInstance().LoadLevelAsync(TitleSceneName, false);
	    }	        
    }
}
