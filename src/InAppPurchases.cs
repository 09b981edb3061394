/*
 * Shows a modal coin-purchase panel through IMGUI while the game is paused. Active shows it and
 * pauses the game; Sleep hides it and unpauses. OnGUI draws a dimmed background, four coin buttons
 * spaced by fspace and a cancel button. A coin button calls BuyCoin, which starts a store purchase
 * and sets isWaitIAP, disabling the GUI and showing a wait message. StoreKitManager events swap
 * that message for a result, add coins on success, and set iscatcancel. Update then closes the
 * panel on the next Fire1 press.
 */
using UnityEngine;
using System.Collections.Generic;
public class InAppPurchases : MonoBehaviour {
	
	public Texture2D TEX_999COIN;
	public Texture2D TEX_999COIN_DOWN;
	
	private bool isEnable = false;

	/// <summary>
	/// True from BuyCoin until Update dismisses the panel; while set, OnGUI disables all buttons.
	/// </summary>
	private bool isWaitIAP = false;

	public float fspace;

	public Rect rect_box;		//ベースボックス
	public Rect rect_70coin;	//4ヶ所のボタン
	public Rect rect_cancel;	//cancelボタン

	private Rect BG_Pos;
	
	public GUIStyle style_70coin;
	public GUIStyle style_150coin;
	public GUIStyle style_250coin;
	public GUIStyle style_999coin;
	public GUIStyle style_cancel;
	
	private Texture2D BG;
	private Color BG_Color;

	private Texture2D tex_msg;
	private Texture2D tex_msgbox;
	public Rect rect_msg;

	/// <summary>
	/// Set by the store callbacks; lets Update close the panel once a result is shown.
	/// </summary>
	private bool iscatcancel = false;

	static InAppPurchases Instanca = null;
	public static InAppPurchases getInstance()
	{
		return Instanca;
	}
	public bool IsEnable()
	{
		return isEnable;
	}
	public void Active( bool iiscatcancel )
	{
		isEnable = true;
		iscatcancel = iiscatcancel;
		GameManager.Pause();
	}

	public void Sleep( bool iiscatcancel )
	{
		isEnable = false;
		iscatcancel = iiscatcancel;
		GameManager.UnPause();
	}
	void Awake()
	{
		Instanca = this;
		isEnable = false;
		isWaitIAP = false;

		// Covers the real screen in pixels; the other rects go through CFitScreen.
		BG_Pos = new Rect( 0.0f , 0.0f , Screen.width , Screen.height);

		BG_Color = new Color(0.0f,0.0f,0.0f,0.5f);

		// Fixed position of the wait and result message box.
		rect_msg.x = 75.0f;
		rect_msg.y = 400.0f;


	}
	//初期化
	void Start () 
	{
		tex_msgbox = GameManager.getInstance().getTexture(TEXTURE.TEX_MSGBOX);

		BG = GameManager.getInstance().getTexture(TEXTURE.TITLE_BG);

		Texture2D BG_IGB = GameManager.getInstance().getTexture(TEXTURE.TEX_IGB_BOX);
		
		rect_box.width    = BG_IGB.width;
		// Box is 80 units taller than its texture, leaving room below the buttons.
		rect_box.height   = BG_IGB.height + 80.0f;		
		
		BG_IGB =  GameManager.getInstance().getTexture(TEXTURE.BTN_70COIN);
				
		rect_70coin.x = 100.0f;
		rect_70coin.y = 360.0f;
		rect_70coin.width  = BG_IGB.width;
		rect_70coin.height = BG_IGB.height;
		
		style_70coin.normal.background = BG_IGB;
		style_70coin.active.background = GameManager.getInstance().getTexture(TEXTURE.BTN_70COIN_DOWN);
		
		style_150coin.normal.background = GameManager.getInstance().getTexture(TEXTURE.BTN_150COIN);
		style_150coin.active.background = GameManager.getInstance().getTexture(TEXTURE.BTN_150COIN_DOWN);
		
		style_250coin.normal.background = GameManager.getInstance().getTexture(TEXTURE.BTN_250COIN);
		style_250coin.active.background = GameManager.getInstance().getTexture(TEXTURE.BTN_250COIN_DOWN);
		
		style_999coin.normal.background = TEX_999COIN;
		style_999coin.active.background = TEX_999COIN_DOWN;

		BG_IGB =  GameManager.getInstance().getTexture(TEXTURE.BTN_CANCEL);

		rect_cancel.width  = BG_IGB.width;
		rect_cancel.height = BG_IGB.height;

		// Centers the cancel button on the target screen width; its y is set each frame in OnGUI.
		rect_cancel.x = GameManager.getInstance().TeagetScreenWidth * 0.5f - rect_cancel.width * 0.5f ;

		
		style_cancel.normal.background = BG_IGB;
		style_cancel.active.background = GameManager.getInstance().getTexture(TEXTURE.BTN_CANCEL_DOWN);
		
        // Callbacks run when the store reports back; each result path loads a message texture for
        // OnGUI to show.
        StoreKitManager.purchaseSuccessful						+= purchaseSuccessful;
        StoreKitManager.purchaseCancelled						+= purchaseCancelled;
        StoreKitManager.purchaseFailed							+= purchaseFailed;
        StoreKitManager.receiptValidationFailed					+= receiptValidationFailed;
        StoreKitManager.receiptValidationRawResponseReceived	+= receiptValidationRawResponseReceived;
        StoreKitManager.receiptValidationSuccessful				+= receiptValidationSuccessful;
        StoreKitManager.productListReceived						+= productListReceived;
        StoreKitManager.productListRequestFailed				+= productListRequestFailed;
	}
	
	void Update ()
	{
		// Only a result message, not the plain wait message, can be dismissed by a tap.
		if( iscatcancel )
		{
			if( isWaitIAP )
			{
				if( Input.GetButtonDown("Fire1") )
				{
					isWaitIAP = false;
					Sleep(false);
				}
			}
		}
	}

	//画面出力
	void OnGUI()
	{
		// Drawn only while active; GUI.depth -1 puts it above the other GUI.
		if(!isEnable){return;}

		GUI.enabled = !isWaitIAP;

		GUI.depth = -1;
		
		GUI.color = BG_Color;
		GUI.DrawTexture( BG_Pos , BG );
		GUI.color	= Color.white;

		GUI.DrawTexture( CFitScreen.GetFitScreen(rect_box,false) , GameManager.getInstance().getTexture(TEXTURE.TEX_IGB_BOX));
		
		//70コイン
		if( GameManager.Money >= GameManager.getInstance().getMaxMoney() - 70 )
		{
			GUI.enabled = false;
		}
		// The shared scratch rect is reloaded from rect_70coin each frame, so the fspace steps do
		// not build up across frames.
		GameManager.Temp_Rect = rect_70coin;
		if(GUI.Button( CFitScreen.GetFitScreen(GameManager.Temp_Rect,false) , string.Empty ,style_70coin ))
		{
			BuyCoin("3DFuncatcher.Purchase.70Coins",1);
		}

		//150コイン
		if( GameManager.Money >= GameManager.getInstance().getMaxMoney() - 150 )
		{
			GUI.enabled = false;
		}
		GameManager.Temp_Rect.y += fspace;
		if(GUI.Button( CFitScreen.GetFitScreen(GameManager.Temp_Rect,false) , string.Empty ,style_150coin ))
		{
			BuyCoin("3DFuncatcher.Purchase.150Coins",1);
		}
		
		//250コイン
		if( GameManager.Money >= GameManager.getInstance().getMaxMoney() - 250 )
		{
			GUI.enabled = false;
		}
		GameManager.Temp_Rect.y += fspace;
		if(GUI.Button( CFitScreen.GetFitScreen(GameManager.Temp_Rect,false) , string.Empty ,style_250coin ))
		{
			BuyCoin("3DFuncatcher.Purchase.250Coins",1);
		}
		
		//999コイン
		if( GameManager.Money >= GameManager.getInstance().getMaxMoney() - 999 )
		{
			GUI.enabled = false;
		}
		GameManager.Temp_Rect.y += fspace;
		if(GUI.Button( CFitScreen.GetFitScreen(GameManager.Temp_Rect,false) , string.Empty ,style_999coin ))
		{
			BuyCoin("3DFuncatcher.Purchase.999Coin",1);
		}
		GameManager.Temp_Rect.y += fspace;

		// Cancel sits one fspace below the last coin button.
		rect_cancel.y = GameManager.Temp_Rect.y;
		GUI.enabled = !isWaitIAP;
		//キャンセルボタン
		if(GUI.Button( CFitScreen.GetFitScreen(rect_cancel,false) , string.Empty ,style_cancel ))
		{
			Sleep( false );
			SoundManager.getInstance().PlaySE(SE.SE_SELECT);
		}
		// Message box first, then the message offset by 50 and 90 inside it.
		if( isWaitIAP )
		{
			GameManager.Temp_Rect = rect_msg;

			GameManager.Temp_Rect.width  = tex_msgbox.width;
			GameManager.Temp_Rect.height = tex_msgbox.height;

			GUI.DrawTexture( CFitScreen.GetFitScreen(GameManager.Temp_Rect,false) , tex_msgbox );

			GameManager.Temp_Rect.x += 50.0f;
			GameManager.Temp_Rect.y += 90.0f;
			
			GameManager.Temp_Rect.width  = tex_msg.width;
			GameManager.Temp_Rect.height = tex_msg.height;

			GUI.DrawTexture( CFitScreen.GetFitScreen(GameManager.Temp_Rect,false) , tex_msg );
		}
	}
	
	void BuyCoin( string iname ,int inumber )
	{
		// Requests one unit of the product and waits for a StoreKitManager callback.
		StoreKitBinding.purchaseProduct(iname, inumber);
		
		isWaitIAP = true;
		
		tex_msg = Resources.Load("Pleasewait",typeof(Texture2D)) as Texture2D;
		
		SoundManager.getInstance().PlaySE(SE.SE_SELECT);
	}


    void purchaseFailed( string error )
    {
        GameManager.getInstance().DebugMessage( "purchaseFailed : \nERROR_MSG : " + error );
		
		tex_msg = Resources.Load("TW_BuyFailed",typeof(Texture2D)) as Texture2D;
		iscatcancel = true;
    }
	
    void purchaseCancelled( string error )
    {
        GameManager.getInstance().DebugMessage( "purchaseCancelled : \nERROR_MSG : " + error );
		
		tex_msg = Resources.Load("TW_BuyFailed",typeof(Texture2D)) as Texture2D;
		iscatcancel = true;
    }
	
	//パーチェス正常終了
    void purchaseSuccessful( string productIdentifier, string receipt, int quantity )
    {
        GameManager.getInstance().DebugMessage( "BUY : " + productIdentifier );
		
		// The amount comes from the product identifier; an unknown identifier adds nothing but
		// still shows the finish message. AddMoney clamps the total at 9999.
		if( productIdentifier == "3DFuncatcher.Purchase.70Coins" )
		{
			GameManager.getInstance().AddMoney(70);
		}
		else if( productIdentifier == "3DFuncatcher.Purchase.150Coins" )
		{
			GameManager.getInstance().AddMoney(150);
		}
		else if( productIdentifier == "3DFuncatcher.Purchase.250Coins" )
		{
			GameManager.getInstance().AddMoney(250);
		}
		else if( productIdentifier == "3DFuncatcher.Purchase.999Coin" )
		{
			GameManager.getInstance().AddMoney(999);
		}
		
		tex_msg = Resources.Load("TW_BuyFinsh",typeof(Texture2D)) as Texture2D;
		iscatcancel = true;
    }
	
    void productListReceived( List<StoreKitProduct> productList )
    {
    }

    void productListRequestFailed( string error )
    {
        GameManager.getInstance().DebugMessage( "productListRequestFailed : \nERROR_MSG : " + error );
    }

    void receiptValidationSuccessful()
    {
        GameManager.getInstance().DebugMessage( "receipt validation successful" );
    }

    void receiptValidationFailed( string error )
    {
        GameManager.getInstance().DebugMessage( "receiptValidationFailed : \nERROR_MSG : " + error );
    }

    void receiptValidationRawResponseReceived( string response )
    {
        GameManager.getInstance().DebugMessage( response );
    }
	
}
