/*
 * Holds the game's persistent state and rules as a single object that survives scene loads: item
 * counts, money, page and bingo unlock flags, and the ten-slot list of items in play. Awake
 * restores this state from PlayerPrefs, filling in defaults on first run. It then credits coins
 * earned while the game was closed and switches to scene 2. Items are drawn by rolling a rarity
 * against rarityTable and then scanning the unlocked pages for an item of that rarity. Every state
 * change is written back through SavePlayerInfo, which also runs when the app is paused or quits.
 */
using UnityEngine;
using System;

public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Time-based coin income stops once Money reaches this value; purchases and sales can still
	/// raise Money above it.
	/// </summary>
	private const Int16 c_Time2CoinMax = 20;
	private const Int16 UNLOCKPAGE_2 = 20;
	private const Int16 UNLOCKPAGE_3 = 30;
	private const Int16 UNLOCKPAGE_4 = 40;
	private const Int16 UNLOCKPAGE_5 = 50;
	/// <summary>
	/// Upper clamp applied by AddMoney; InAppPurchases also uses it to disable coin packs that
	/// would overshoot.
	/// </summary>
	private const Int16 c_MaxMoney = 9999;
	private const int LITE_MaxItemNumber = 6;
	private const int MaxItemInGameNumber = 10;
	private const Int16 c_Shuffle = 3;
	private const String key_TimeDateKey = "TimeDate";
	private const String key_ItemNumberKey = "ItemNumber";
	private const String key_MoneyKey = "Money";
	private const String key_ItemInGameNumber = "ItemInGameNumber";
	private const String key_IsLockItem = "LockItem";
	private const String key_IsBingoLock = "BingoLock";
	private const String key_IsReceive = "Receive";
	private const String key_PageLock = "PageLock";

	private static GameManager Instance;

	public float TeagetScreenWidth;
	public float TeagetScreenHeight;

	public GameObject go_SoundManager;

	public GameObject[] go_ItemList;
	public RARITY[] e_ItemRatityList;

	/// <summary>
	/// Owned count per item, indexed by the ITEM value; kept the same length as go_ItemList by
	/// ChackUpdate.
	/// </summary>
	public  static int[]     n_ItemNumber;

	/// <summary>
	/// One bit per page; a set bit means that page's rarest item cannot be drawn. UnLockItemLock
	/// clears it.
	/// </summary>
	private  byte   isitemlock;
	private  byte   pageUnlockNumber;
	/// <summary>
	/// One bit per bingo entry; here a set bit means unlocked, the opposite of isitemlock.
	/// </summary>
	private  Int32   isbingolock;
	private  Int32   isreceive;
	public   GameObject  GetTextEffect;
	public   GameObject  GetParticleEffect;
	public	 GameObject  CameraEffect;

	public   int DefaultMoney;

	public static int Money;
	
	private  TimetoCoin time2coin;
	private  TimeSpan   IntervalTime;

	private  static bool bPauerGame;

	/// <summary>
	/// Cumulative thresholds for a roll of 0..98: 0-49 gives rarity 0, 50-84 rarity 1, 85-94 rarity
	/// 2 and 95-98 rarity 3. The Awake check expects exactly four entries.
	/// </summary>
	private readonly float[] rarityTable = {50, 85, 95, 99};

	public   static PlayerInfo    cPlayerInfo;

	public   Texture2D[]       TextureList;
	
	/// <summary>
	/// Shared scratch values; InAppPurchases reuses Temp_Rect during OnGUI, so nothing may rely on
	/// it keeping a value between calls.
	/// </summary>
	public static Vector2   Temp_v2 = Vector2.zero;
	public static Vector3  Temp_v3	= Vector3.zero;
	public static Rect	Temp_Rect = new Rect(0.0f,0.0f,0.0f,0.0f);

	/// <summary>
	/// One frame at 30 fps, the base that getElapsedTime scales against.
	/// </summary>
	public static float   FreamTime = 0.033333335f;

	/// <summary>
	/// Records whether the game was already paused when the app went to the background, so resuming
	/// does not undo an in-game pause.
	/// </summary>
	private bool       apppause;

	/// <summary>
	/// Ten slots filled in pairs by CreateItemInGameNumber and persisted under
	/// key_ItemInGameNumber.
	/// </summary>
	private int[]	ItemInGameList = new int[MaxItemInGameNumber];

	public static GameManager getInstance()
	{
		return Instance;
	}

	public Int16 getShuffleCoin()
	{
		return c_Shuffle;
	}

	public GameObject getSoundManagerGameObject()
	{
		return go_SoundManager;
	}

	public SoundManager getSoundManagerInstance()
	{
		return go_SoundManager.GetComponent<SoundManager>();
	}

	public void setReceiveState( int _ReceiveState )
	{
		isreceive = _ReceiveState;
	}

	public int getBingoLock()
	{
		return isbingolock;
	}

	public GameObject[] getItemList()
	{
		return go_ItemList;
	}

	public int getReceiveState()
	{
		return isreceive;
	}

	public byte getItemLockStatus()
	{
		return isitemlock;
	}

	public byte getPageUnlockNumber()
	{
		return pageUnlockNumber;
	}

	public int[] getItemInGameList()
	{
		return ItemInGameList;
	}

	public GetEffect getGetTextEffect()
	{
		return GetTextEffect.GetComponent<GetEffect>();
	}

	public GameObject getGetParticleEffect()
	{
	return GetParticleEffect;
	}

	public Int16 getMaxMoney()
	{
		return c_MaxMoney;
	}

	public TimeSpan UpdateTime2Coin()
	{
		return time2coin.Update();
	}

	public static void Pause()
	{
		bPauerGame = true;
	}

	public static void UnPause()
	{
		bPauerGame = false;
	}
		
	public static bool IsPause()
	{
		return bPauerGame;
	}
	
	public static void SetPauer( bool bPause )
	{
		bPauerGame = bPause;
	}
	
	/// <summary>
	/// Frame-rate scale factor: 1.0 at 30 fps. For example, a 60 fps delta of about 0.0167 s gives
	/// about 0.5.
	/// </summary>
	public static float getElapsedTime()
	{
		return Time.deltaTime / FreamTime;
	}
			
    void Awake()
    {
		// Static accessors and DontDestroyOnLoad depend on this instance persisting once the scene
		// changes in Start.
		Instance = this;
		DontDestroyOnLoad(this);
		
		CFitScreen.SetScreenSize( new Vector2(TeagetScreenWidth,TeagetScreenHeight) );
        
		n_ItemNumber = PlayerPrefsX.GetIntArray(key_ItemNumberKey);

		IntervalTime = new TimeSpan(0, 0, 3, 0);
		// Must exist before LoadPlayerInof, which calls time2coin.Checkout to credit offline
		// coins. Coins accrue at one per three minutes through OnAddMoney.
		time2coin    = new TimetoCoin(this.gameObject,key_TimeDateKey ,IntervalTime);
		
		LoadPlayerInof();

		bPauerGame = false;
		CameraEffect = GameObject.Find("Fade");
		Time.timeScale = 1.5f;

		DarwStar.CreateInstace();
		
		// Only debug builds check that rarityTable matches the four rarities rolled in
		// getItemIndexUseItemTable.
		if( Debug.isDebugBuild && rarityTable.Length != 4 )
		{
			Debug.LogWarning("rarityTable.Length + 1  != RARITY_MAX" );
		}
    }

	// Use this for initialization
	void Start ()
	{
		// Runs after every Awake, so saved state is loaded before scene 2 starts.
		Application.LoadLevel(2);
	}

	// レベル情報の読み込み
	private void LoadPlayerInof()
	{

		// PlayerPrefsX returns an empty array when nothing was saved, which is treated as a first
		// run: defaults are set and saved at once.
		if( n_ItemNumber.Length == 0 )
		{
			cPlayerInfo = new PlayerInfo( 0,0,0,0,0 );
			
			n_ItemNumber = new int[go_ItemList.Length];
			
			for( int i = 0 ; i < n_ItemNumber.Length ; i++ )
			{
				n_ItemNumber[i] = 0;
			}

			isitemlock 		 = (byte)LOCKITEM.PAGE_INIT;
			pageUnlockNumber = 1;

			isbingolock = 0;
			isreceive   = 0;
			Money		= DefaultMoney;
			
			// pageUnlockNumber must already be 1 here, because the draw only scans the unlocked
			// pages.
			ItemInGameList = CreateItemInGameNumber();

			SavePlayerInfo();
		}
		else
		{
			ReflashPlayerInfo();
			Money		= PlayerPrefs.GetInt(key_MoneyKey);

			// Money is loaded first so the offline credit is capped against the real balance.
			AddMoneyUseTimeCheck(time2coin.Checkout());
			
			ItemInGameList 	 = PlayerPrefsX.GetIntArray(key_ItemInGameNumber);
			isitemlock 		 = (byte)PlayerPrefs.GetInt(key_IsLockItem);
			// A missing key defaults to page 1, so there is always at least one page to draw from.
			pageUnlockNumber = (byte)PlayerPrefs.GetInt(key_PageLock,1);

			isbingolock 	 = PlayerPrefs.GetInt(key_IsBingoLock,0);
			isreceive		 = PlayerPrefs.GetInt(key_IsReceive,0);

			ChackUpdate();
		}
	}

	//   Versionupに備えて足元のデータ数が足りない場合はデータ数をあわせる
	private void ChackUpdate()
	{
		// Pads or truncates saved counts to the current item list, keeping existing values; for
		// example, 36 saved counts and 45 items gives 9 extra zeros.
		if( go_ItemList.Length != n_ItemNumber.Length )
		{
			int[] new_ItemNumber = new int[go_ItemList.Length];
			for( int i = 0; i < go_ItemList.Length ; i++ )
			{
				if( i < n_ItemNumber.Length )
				{
					new_ItemNumber[i] = n_ItemNumber[i];
				}
				else
				{
					new_ItemNumber[i] = 0;
				}
			}
			n_ItemNumber = new_ItemNumber;
			PlayerPrefsX.SetIntArray(key_ItemNumberKey,n_ItemNumber);
		}
	}

	// レベル情報の書き込み
	public void SavePlayerInfo()
	{
		PlayerPrefs.SetInt("Total"		  		,cPlayerInfo.Total);
		PlayerPrefs.SetInt("TotalGet"	  		,cPlayerInfo.TotalGet);
		// Failed count is derived here rather than tracked, and the next two keys are always reset
		// to zero.
		PlayerPrefs.SetInt("TotalFailed"  		,cPlayerInfo.Total - cPlayerInfo.TotalGet );
		PlayerPrefs.SetInt("GetPercent"   		,0);
		PlayerPrefs.SetInt("GetTreasures" 		,0);
		
		PlayerPrefs.SetInt(key_IsLockItem 		,isitemlock);
		PlayerPrefs.SetInt(key_IsBingoLock		,isbingolock);
		PlayerPrefs.SetInt(key_IsReceive  		,isreceive);
		PlayerPrefs.SetInt(key_PageLock	  		,pageUnlockNumber);
		
		PlayerPrefsX.SetIntArray(key_ItemInGameNumber,ItemInGameList);
		PlayerPrefsX.SetIntArray(key_ItemNumberKey,n_ItemNumber);
		PlayerPrefs.SetInt(key_MoneyKey , Money );
	}

	// 記録情報をローカルから呼び出して反映
	public static void ReflashPlayerInfo()
	{
		// Loads only the play statistics; money, locks and item data are read separately in
		// LoadPlayerInof.
		cPlayerInfo	= new PlayerInfo
						( PlayerPrefs.GetInt("Total")
						 ,PlayerPrefs.GetInt("TotalGet")
						 ,PlayerPrefs.GetInt("TotalFailed")
						 ,0f
						 ,0);
	}

	// アイテムリストを作る
	// インゲームでもこのテーブルを利用するので消すなかれ
	private int[] CreateItemInGameNumber()
	{
		int[] _Return = new int[MaxItemInGameNumber];

		// Each drawn item fills two consecutive slots, and a new draw follows every odd index.
		// When the pair was rarity 4, the next pair is forced to rarity 0 or 1.
		int ItemIndex = (int)getItemIndexUseItemTable();
		
		for( int i = 0; i < MaxItemInGameNumber; i++ )
		{
			_Return[i] = ItemIndex ;

			if( ( i & 1 )  == 1 )
			{	
				if( e_ItemRatityList[ItemIndex] == RARITY.RARITY_4 )
				{
					// Random.Range with ints excludes the max, so this yields rarity 0 or 1.
					ItemIndex = (int)getItemIndexUseRarity( (RARITY)UnityEngine.Random.Range(0,2) );
				}
				else
				{
					ItemIndex = (int)getItemIndexUseItemTable();
				}
			}
			
		}
		return _Return;
	}

	// アイテムの更新
	public void UpdateItemIndex(int Index)
	{
		for( int i = 0; i < MaxItemInGameNumber; i++ )
		{
			// Replaces only the first slot holding Index, then tells a SceneManager-tagged object,
			// if one exists, which item was drawn.
			if( ItemInGameList[i] == Index )
			{
				
				ItemInGameList[i] = (int)getItemIndexUseItemTable() ;
				
				GameObject SceneManager = GameObject.FindGameObjectWithTag("SceneManager");

				if( SceneManager != null)
				{
					SceneManager.SendMessage("OnCreateNewItem",ItemInGameList[i]);
				}
				
				return;
			}
		}
	}

	// アイテムテーブルをインプットして結果を反映する
	public void  RegistItemInGameList( int[] _intArray )
	{
		// Debug builds only log a length mismatch; the array is adopted as given in every build.
		if( Debug.isDebugBuild && _intArray.Length != ItemInGameList.Length )
		{
			Debug.Log("ERROR : regist(int[] _intArray)" );
		}
		ItemInGameList = _intArray;
	}

	// テクスチャを取りに行く
	public Texture2D getTexture( TEXTURE Index )
	{
		if( Debug.isDebugBuild )
		{
			if( Index >= TEXTURE.MAX || Index < 0 )
			{
				Debug.LogError("TEXTURE Index out of renge" );
			}
		}
		return TextureList[(int)Index];
	}
	
	public RARITY getRarity( ITEM _Index )
	{
		return e_ItemRatityList[ (int)_Index ];
	}

	/// <summary>
	/// Sale values 2–5 by rarity; SellItem repeats the same mapping, so change both together.
	/// </summary>
	public int getprice( ITEM _Index )
	{
		RARITY rarity = e_ItemRatityList[ (int)_Index ];
		
		switch( rarity )
		{
		case RARITY.RARITY_1:
		{
			return 2;
		}
		case RARITY.RARITY_2:
		{
			return 3;
		}
		case RARITY.RARITY_3:
		{
			return 4;
		}
		case RARITY.RARITY_4:
		{
			return 5;
		}
		default:
		{
			Debug.LogError("Error : public int getprice(ITEM _Index)");
			return 0;
		}
		}
	}

	// アイテムを売って所持金を更新する
	public void SellItem( ITEM _Index ) 
	{
		RARITY rarity = e_ItemRatityList[ (int)_Index ];
		
		int tempMoney = 0;
		
		switch( rarity )
		{
		case RARITY.RARITY_1:
		{
			tempMoney = 2;
			break;
		}
		case RARITY.RARITY_2:
		{
			tempMoney = 3;
			break;
		}
		case RARITY.RARITY_3:
		{
			tempMoney = 4;
			break;
		}
		case RARITY.RARITY_4:
		{
			tempMoney = 5;
			break;
		}
		}

		// Decrements the count before crediting and saving; the count is not checked against zero
		// first.
		n_ItemNumber[ (int)_Index ]--;
		
		AddMoney( tempMoney );
		SavePlayerInfo();
	}

	public void StartEffect( GameObject Obj )
	{
		StartCoroutine(CameraEffect.GetComponent<CEffect>().StartEffect(Obj));
	}

	public void EndEffect( GameObject Obj )
	{
		StartCoroutine(CameraEffect.GetComponent<CEffect>().EndEffect(Obj));
	}

	// 通知を受けて動作を行う　時間の記録
	void OnAddMoney()
	{
		// Called through Unity messaging by name. At or above the cap, no coin is granted and only
		// the time is recorded; otherwise one coin is added and the scene is told.
		time2coin.SaveTime();
		if( Money >= c_Time2CoinMax )
		{
			time2coin.SaveNowTime();
		}
		else
		{
			AddMoneyUseTimeCheck( 1 );
			GameObject SceneManager = GameObject.FindGameObjectWithTag("SceneManager");

			if( SceneManager != null)
			{
				SceneManager.SendMessage("AddMoneyMessage");
			}
		}
	}

	// 経過時間を確認しお金を足すか判定する
	private  void AddMoneyUseTimeCheck( int nMoney )
	{
		// Credits time-earned coins without passing c_Time2CoinMax; the amount is also floored at
		// -20. Example: Money 17 and nMoney 5 gives MoneyAmount 3, so Money ends at 20.
		if( Money >= c_Time2CoinMax )
		{
			return;
		}

		int MoneyAmount = c_Time2CoinMax - Money;

		if( nMoney > MoneyAmount )
		{
			nMoney = MoneyAmount;
		}
		
		if( nMoney <= (c_Time2CoinMax * -1) )
		{
			nMoney = (c_Time2CoinMax * -1);
		}
		
		AddMoney( nMoney );
	}

	// お金を足す
	public void AddMoney( int nMoney )
	{
		// Result is clamped to the range -10..9999.
		Money += nMoney;
		if( Money >= c_MaxMoney ){ Money =  c_MaxMoney;}
		else if( Money <= -10 ){ Money = -10;}
	}
	
	/// <summary>
	/// Pages hold nine items each, so 45 items allow 5 pages. This deducts the current page price
	/// without checking the balance, then advances and saves.
	/// </summary>
	public void UnlockPage()
	{
		// page Unlock
		if( go_ItemList.Length / 9 > pageUnlockNumber )
		{
			Money -= getUnlockPagePrice();
			pageUnlockNumber ++;
			SavePlayerInfo();
		}
	}

	public int getUnlockPagePrice()
	{
		// Price of the next page; values past page 4 return -1.
		switch( pageUnlockNumber )
		{
		case 1:
		{
			return UNLOCKPAGE_2;
		}
		case 2:
		{
			return UNLOCKPAGE_3;
		}
		case 3:
		{
			return UNLOCKPAGE_4;
		}
		case 4:
		{
			return UNLOCKPAGE_5;
		}
		default:
		{
			return -1;
		}
		}
	}

	public bool IsMaxPage()
	{
		// True once every full nine-item page is unlocked.
		return go_ItemList.Length / 9 == pageUnlockNumber ;
	}

	private void OnApplicationPause( bool iPause )
	{
		if( iPause )
		{
			// Saving on pause also covers platforms where the app may be killed without
			// OnApplicationQuit.
			apppause = IsPause();//一時停止してる
			Pause();
			SavePlayerInfo();
		}
		else
		{
			if( !apppause )//一時停止していない
			{
				UnPause();
			}
		}
		SoundManager.getInstance().PlayBGM();
	}
		
	private void OnApplicationQuit()
	{
		SavePlayerInfo();
		time2coin.SaveTime();
	}

	//オブジェクトの数を足す
	public void AddItemNumber( int Index )
	{
		n_ItemNumber[Index] = n_ItemNumber[Index] + 1 ;
		PlayerPrefsX.SetIntArray(key_ItemNumberKey,n_ItemNumber);
	}

	//オブジェクトの所持数を取る
	public int GetItemNumber( int Index )
	{
		return n_ItemNumber[Index];
	}

	//テーブル使ってランダムにアイテム取る
	public ITEM getItemIndexUseItemTable()
	{
		// Int Range excludes 99, so the roll is 0..98 and the last threshold of 99 is never
		// reached; the loop therefore returns within its four steps.
		int randum = UnityEngine.Random.Range( 0 ,  99 );

		for(int i = 0 ; i < 4 ; i++ )
		{
			if( randum < rarityTable[i] )
			{
				return getItemIndexUseRarity( (RARITY)i );
			}
		}
		
		if( Debug.isDebugBuild )
		{
			Debug.LogError(" ERROR : getItemIndexUseTable()");
		}
		return ITEM.INDEX_MAX;
	}

	//レアリティを使ってランダムにアイテム取る
	public ITEM getItemIndexUseRarity(RARITY i_rarity)
	{		
		// Starting index in 0..(pages*9 - 2); for one page that is 0..7.
		int RandomIndex = UnityEngine.Random.Range( 0 , pageUnlockNumber  * 9 - 1  );

		if( i_rarity == RARITY.RARITY_4 )
		{
			// For the rarest tier, check the lock bit of the page the start index falls in.
			byte page = (byte)( RandomIndex / 9 );

			// Locked page: fall back to rarity 0 or 1. Unlocked page: start the scan at that
			// page's first item.
			if( ( isitemlock >> page & 1 ) == 1  )
			{
				i_rarity = (RARITY)UnityEngine.Random.Range(0,2);
			}
			else
			{
				RandomIndex = page * 9;
			}
		}

		int length = pageUnlockNumber * 9;
		// Walks forward from the start, wrapping at the unlocked range, until it finds the rarity.
		// INDEX_MAX is returned if no item in the scanned range matches.
		for( int i = 0; i < length; i++ )
		{
			if( e_ItemRatityList[RandomIndex] == i_rarity )
			{
				if(	Debug.isDebugBuild )
				{
					if( RandomIndex <   0  || RandomIndex > (int)ITEM.INDEX_MAX )
					{
						Debug.LogError("_val < 0 || i > (int)ITEM.INDEX_MAX");
					}
				}
				return (ITEM)RandomIndex;
			}
			
			RandomIndex ++;
			
			if( RandomIndex == length )
			{
				RandomIndex = 0;
			}
		}
		
		if( Debug.isDebugBuild )
		{
			Debug.LogError(" ERROR :getItemIndexUseRarity()");
		}
		return ITEM.INDEX_MAX;
	}

	public bool isUnLockBingo(int bitoffset)
	{
		// Shifts the bingo mask right by bitoffset and tests the lowest bit.
		if( ( isbingolock >> bitoffset  &  0x01 ) != 0 )
		{
			return true;
		}
		return false;
	}

	public void UnLockBingo(int bitoffset)
	{
		// Only sets bits; nothing shown clears a bingo bit.
		isbingolock = isbingolock | ( 0x01 << bitoffset );
	}

	public void UnLockItemLock(int bitoffset)
	{
		// The result is cast to byte, so only offsets 0-7 are meaningful.
		isitemlock = (byte)(isitemlock & ~( 0x01 << bitoffset));
	}

	public void DebugMessage(string msg)
	{
	}
}
