/*
 * Runs the collection screen. Items from the game manager become 3D objects laid out in 3x3 pages,
 * which scroll sideways through TouchMove. OnGUI overlays money, per-item counts, page arrows, a
 * page-unlock purchase panel and a sell panel for the item under review. Tapping an item raycasts
 * onto the "Item" layer and starts that item's review effect. Completed bingo lines on the current
 * page are paid out once, with progress tracked in bit masks held by GameManager. BingoEffect
 * scales the bingo banner in and out, and when it has shrunk away it reports back to its sender
 * with SendMessage.
 */
using UnityEngine; //屬於UnityEngine的類別(Object)
using System.Collections;

// BingoEffect用來繪圖 很像的東西用不同類別來控制(目前裡面有只有光輝還有BINGO的背景)=>不然Collection太肥

public class BingoEffect
{
 /// <summary>
 /// Seconds between glow frames; Update advances one frame each time the accumulated time passes
 /// this value.
 /// </summary>
 private const float c_nextindextime = 0.1f;//數字越大 速度越慢
 private const float c_scalespeed    = 0.1f;//數字越大 速度越快
 private float scale;
 private float scalespeed;
 private float nextindextime;
 private bool enable;
 private short bingo_lightindex;
 private Texture2D bingo_bg;
 private Texture2D bingo_text;
 private GUIOffset bingo_light;
 private Rect rect_bingo;//這個UI的基準座標
 private GameObject sender;//呼叫SendMessage的那個物件
 
  public BingoEffect()//建構子 (初始化成員變數)
  {
  	bingo_lightindex = 0;//Part.光輝.座標
  	scale            = 0.0f;//Part.背景&字跡.縮放
  	nextindextime    = 0.0f;//Part.光輝.頻率
  	
  	scalespeed = c_scalespeed;//Part.背景&字跡.縮放.速度

  	enable = false;

  	//P.S.sender不是給Fire用 用SendMessage();的
  	sender = null;

  	//讀圖
  	bingo_bg = GameManager.getInstance().getTexture(TEXTURE.TEX_COLLECTION_BINGOBG);
    bingo_text  = GameManager.getInstance().getTexture(TEXTURE.TEX_COLLECTION_BINGOTEXT);
    Texture2D temptex = GameManager.getInstance().getTexture(TEXTURE.TEX_COLLECTION_BINGOLIGHT);
    bingo_light = new GUIOffset(temptex,2,1);

  }

  public void setRect(Rect irect)//把全部物件同一個基準座標向右向下平移多少
  {
  	rect_bingo = irect;
  }

  public void Update()
  {
    if(!enable)
    {
      return;
    }

  	nextindextime += Time.deltaTime;//Part.光輝.頻率

    //Part.光輝.頻率
    if (nextindextime > c_nextindextime)
    {
      bingo_lightindex++;
      // Wraps back to the first glow frame after the last index reported by getMaxIndex.
      if (bingo_lightindex > bingo_light.getMaxIndex())
        bingo_lightindex = 0;
      nextindextime = 0.0f;
    }

    // scale climbs from 0 toward 1 while scalespeed is positive and falls once Sleep makes it
    // negative. At 0.1 per elapsed unit, a full open takes ten units of getElapsedTime.
    scale += scalespeed * GameManager.getElapsedTime();//Part.背景&字跡.縮放

    if (scale > 1.0f)
    {
        scale = 1.0f;

        // A Fire1 press starts the shrink only once the banner is fully open.
        if(Input.GetButtonDown("Fire1"))
          Sleep();
    }
      else if (scale <= 0.0f)
      {
        // When the shrink finishes, the banner hides and the object given to Active is notified,
        // so Active must have run before any shrink can end.
        enable = false;
        sender.SendMessage("OnBingoControlEffectEnd",SendMessageOptions.DontRequireReceiver);

        scale = 0.0f;
      }
  }

  public void Draw()
  {
    if (!enable)
    {
      return;
    }

    // The glow is anchored 75 units left of and 560 units above the base point. With the base at
    // (156,860), as Collection sets it, the glow lands at (81,300).
    GameManager.Temp_v2.x = rect_bingo.x - 75.0f;
    GameManager.Temp_v2.y = rect_bingo.y - 560.0f;
    GameManager.Temp_Rect = rect_bingo;

    if (scale >= 1.0f)
        bingo_light.Darw(GameManager.Temp_v2, bingo_lightindex);

    // bg
    GameManager.Temp_Rect.width  = bingo_bg.width * scale;//圖片尺寸*縮放
    GameManager.Temp_Rect.height = bingo_bg.height * scale;//圖片尺寸*縮放
    // Centers the scaled image within its full size. With base (156,860) and scale 1, the
    // background sits at (78,430); for a width W at scale 0.5, x is (156+W*0.5)*0.5.
    GameManager.Temp_Rect.x      = (rect_bingo.x + bingo_bg.width  - GameManager.Temp_Rect.width)  * 0.5f;//置中
    GameManager.Temp_Rect.y      = (rect_bingo.y + bingo_bg.height - GameManager.Temp_Rect.height) * 0.5f;//置中
    GUI.DrawTexture(CFitScreen.GetFitScreen(GameManager.Temp_Rect, false), bingo_bg);

    // text
    GameManager.Temp_Rect.width  = bingo_text.width * scale;//圖片尺寸*縮放
    GameManager.Temp_Rect.height = bingo_text.height * scale;//圖片尺寸*縮放
    // The text is centered on the background's full size rather than its own, then raised 55 units
    // in proportion to scale.
    GameManager.Temp_Rect.x = (rect_bingo.x + bingo_bg.width-GameManager.Temp_Rect.width) * 0.5f;//置中
    GameManager.Temp_Rect.y = (rect_bingo.y + bingo_bg.height-GameManager.Temp_Rect.height) * 0.5f;//置中
    GameManager.Temp_Rect.y -= 55.0f * scale;//位置調整

    GUI.DrawTexture(CFitScreen.GetFitScreen(GameManager.Temp_Rect, false), bingo_text);
  }

  public void Active(GameObject isender)
  {
    sender      = isender;
    enable      = true;
    // Each call restarts the grow from zero, even if a shrink was under way.
    scalespeed  = c_scalespeed;//放大
    scale       = 0.0f;//從頭來過
  }

  public void Sleep()//縮小後結束
  {
    scalespeed  = -c_scalespeed;
  }
}

public class Collection : CEffectEvent
{
  /// <summary>
  /// Serves as the coin payout for a bingo line, as the column count of the money digit sheet, and
  /// as the cell index drawn from the 11-cell item-number sheet.
  /// </summary>
  const int BONUS_MONEY = 10;

  //調整Item之間距離
  private const float SpaceSize = 2.15f;

  public Vector2           test;
  public Texture2D         TEX_UNLOCK;
  public Texture2D         TEX_UNLOCK_DOWN;
  public Texture2D         TEX_LOCK;

  public Vector2[]   StarPosArray;
  private CStarEffect[] StatObj;
  /// <summary>
  /// Shared scroll offset. Only x is written, copied from TouchMove each frame; other code reads it
  /// through getTranslate.
  /// </summary>
  private static Vector3 Translate;

  public  Rect  Button_MenuList_Back;
  public  Rect  Rect_Button_SELL;
  public  Rect  MoneyPos;
  public  Rect  price_pos;
  public  Rect  rect_unlockpage;
  public  Vector2 price_v2pos;

  public  GUIStyle StyleBack;
  public  GUIStyle style_unlockpage;//全透明style

  public  GameObject go_Background;
  public  GameObject BG_Mask;
  public  GameObject go_Lock;

  //item(1/2)
  private GameObject go_GameManager;
  private GameObject[] go_Prefabs;
  /// <summary>
  /// Placement cursor for CreateItem, starting at the top-left slot of the first page and moved as
  /// each item is placed.
  /// </summary>
  private Vector3 v3_Position = new Vector3(-0.578f, 2.792272f, -6.3f);

  //左箭頭
  public Rect   ArrowRect_LEFT;
  public Texture2D Arrow_LEFT;
  private CScaleEffect FadoutArrow_L;

  //右箭頭
  public Rect   ArrowRect_RIGHT;
  public Texture2D Arrow_RIGHT;
  private CScaleEffect FadoutArrow_R;

  //物品數量
  private GUIOffset tex_ItemNumber;
  public  Vector2 v2_ItemNumber;

  //淡入淡出
  public Color color;
  private float currentVelocity;
  private float smoothTime;

  //售價按鈕開關
  private bool  bsellbutton;

  //目前檢視的物品
  public GameObject TeaetItem;

  private GameManager GM;
  private BingoControl bingocontrol;

  //金錢#GM.money
  private Texture Tex_Money;
  public Vector2 MoneyNumber_Pos;
  private GUIOffset MoneyNumber;

  public GUIStyle SellStyle;
  private CScaleEffect MoneyFadout;

  //正在領取bingo獎勵
  private bool  isgetOnBonus;

  private BingoEffect bingoeffect;

  //煙火
  private CFirework Firework;
  public  Vector2 pos;
  public  float time;

  //黑色遮罩
  public Texture2D TEX_MASK;
  private float Maskalpha;

  public Texture2D TEX_minus;

  public static void getTranslate(ref Vector3 translate)
  {
    translate = Translate;
  }

  private void Awake()//初始化
  {
  	Maskalpha = 0.0f;
  	color = Color.white;
  	color.a = 1.0f;
  	smoothTime = 0.2f;

    bsellbutton = false;
    TeaetItem = null;

    isgetOnBonus = false;

    MoneyNumber = new GUIOffset(GameManager.getInstance().getTexture(TEXTURE.NUMBER_MONEY_BIG),BONUS_MONEY,1);
    MoneyFadout = new CScaleEffect(GameManager.getInstance().getTexture(TEXTURE.TEX_MONEY));
    Arrow_LEFT  = GameManager.getInstance().getTexture(TEXTURE.TEX_PAGEARROW_L);
    Arrow_RIGHT = GameManager.getInstance().getTexture(TEXTURE.TEX_PAGEARROW_R);

    tex_ItemNumber = new GUIOffset(GameManager.getInstance().getTexture(TEXTURE.TEX_COLLECTION_NUMBER),11,1);
    tex_ItemNumber.Scale(new Vector2(0.8f,0.8f));

    //timing is 1 sec
    FadoutArrow_L = new CScaleEffect(Arrow_LEFT);
    FadoutArrow_L.setRepeat(true);
    FadoutArrow_L.setIntervalTime(1.0f);
    FadoutArrow_L.setScale(0.5f);

    //timing is 1 sec
    FadoutArrow_R = new CScaleEffect(Arrow_RIGHT);
    FadoutArrow_R.setRepeat(true);
    FadoutArrow_R.setIntervalTime(1.0f);
    FadoutArrow_R.setScale(0.5f);

    Tex_Money = GameManager.getInstance().getTexture(TEXTURE.TEX_MONEYBOX);

    bingoeffect = new BingoEffect();

    // StarPosArray must be assigned before Awake runs; one star effect is created for each entry.
    StatObj = new CStarEffect[StarPosArray.Length];
    for(int i=0;i<StarPosArray.Length;i++)
    {
      StatObj[i] = new CStarEffect(GameManager.getInstance().getTexture(TEXTURE.TEX_POINT));
      StatObj[i].setScale(2.0f);
    }
    
    // Sized from the style's background image and centered horizontally on x = 240.
    rect_unlockpage         = new Rect(0.0f,0.0f,style_unlockpage.normal.background.width,style_unlockpage.normal.background.height);
    rect_unlockpage.x       = 240.0f - rect_unlockpage.width*0.5f;
    rect_unlockpage.y       = 500.0f;
  }

  // Use this for initialization
  void Start () 
  {
  	Translate = Vector3.zero;

    go_GameManager = GameObject.FindGameObjectWithTag("GameManager");
    GM = GameManager.getInstance();
    bingocontrol = GameObject.Find("BingoControl").GetComponent<BingoControl>();

    TouchMove.SpaceSize    = SpaceSize;
    TouchMove.SetMode(TouchMove.MODE.FIXED);

    // At the maximum page the range ends on the last unlocked page. Otherwise one further page is
    // reachable so UnlockPage can offer it for sale. For example, an unlock count of 2 gives 0..2
    // when pages remain to buy and 0..1 at the maximum.
    if(GameManager.getInstance().IsMaxPage())
      TouchMove.PageRange    = new Vector2(0,GameManager.getInstance().getPageUnlockNumber()-1);//沒開都不給動
    else
      TouchMove.PageRange    = new Vector2(0,GameManager.getInstance().getPageUnlockNumber());//沒開都不給動
    TouchMove.PowerVal     = 10;
    TouchMove.Reset();

    //item(2/2)
    go_Prefabs = go_GameManager.GetComponent<GameManager>().getItemList();
    
    CreateItem();
    bingoeffect.setRect(new Rect(156.0f,860.0f,0.0f,0.0f));

    SoundManager.getInstance().SetBGM(SE.BGM_COLLECTION);

    FadoutArrow_L.Active();
    FadoutArrow_R.Active();
    Firework = new CFirework(pos,GameManager.getInstance().getTexture(TEXTURE.TEX_MONEY),20);
    Firework.EffectEndEvent += OnFireworkEffectEnd;
  }

  void CreateItem()
  {
    int i = 0;
    byte itemlock = GameManager.getInstance().getItemLockStatus();
    // Fills 3x3 pages with columns 0.604 apart and rows 0.8 apart, so item 4 lands at (0.026,
    // 1.992). After each page the cursor returns to the top row and shifts right by SpaceSize,
    // 2.15.
    while(go_Prefabs.Length>i)
    {
        for(int y=0;y<3;y++)//每頁3x3
        {
          for(int z=0;z<3;z++)
          {
            GameObject go = Instantiate(go_Prefabs[i]) as GameObject;
            go.AddComponent<ItemReview>();
            go.AddComponent<AutoMove>();
            Destroy(go.GetComponent<ItemScale>());
            Destroy(go.rigidbody);
            
            go.transform.position  = v3_Position;
            // Items with a count of zero are tinted black. If pages remain to buy, zero-count
            // items beyond the reachable range also move to layer 1, where the "Item" raycast
            // cannot hit them. Other zero-count items keep the prefab's layer.
            if(GameManager.n_ItemNumber[i] == 0)//n_ItemNumber 數量容器
            {
              if(GameManager.getInstance().getUnlockPagePrice()>=0)
                if(i>=TouchMove.PageRange.y*9)
                  go.layer = 1;
              //改色都成黑色
              go.GetComponentInChildren<Renderer>().material.color = new Color(0.0f, 0.0f, 0.0f,1.0f);
            }
            else
                go.layer = LayerMask.NameToLayer("Item");
            
            // Only the middle slot of each page (indices 4, 13, 22 and so on) can be locked, and
            // only when bit i/9 of the lock byte is set; index 13, for example, checks bit 1. A
            // lock model is placed just in front of the item and the item is made unclickable.
            if( ((i-0x04)%9 == 0) && ((itemlock >> (i / 9) & 1) == 1))
            {
              GameObject ltem = Instantiate(go_Lock) as GameObject;
              Vector3    itemp = v3_Position;

              itemp.z-=0.3f;
              itemp.x-=0.06f;
              ltem.transform.position = itemp;
              go.layer = 1;
            }
            v3_Position.x += 0.604f;//x_left_right - z_forward_back - y_down_up
            i++;

            // Stops as soon as the last prefab is placed, even partway through a row.
            if(i==go_Prefabs.Length)
              return;
          }
          v3_Position.y-=0.8f;
          v3_Position.x -= 0.604f*3.0f;
        }
      v3_Position.x += SpaceSize;//頁間距
      v3_Position.y += 0.8f*3.0f;
    }
  }
  

  // Update is called once per frame
  void Update () 
  {
    // These effects keep animating while the game is paused; everything after the pause check does
    // not.
    Firework.Update();
    bingoeffect.Update();
    for(int i=0;i<StarPosArray.Length;i++)
        StatObj[i].Update();
    if (GameManager.IsPause())
      return;
    
    MoneyFadout.Update();

    FadoutArrow_L.Update();
    FadoutArrow_R.Update();

    //更新用來分散傳的Translate
    Translate.x = TouchMove.getValue();

    if(isgetOnBonus)
      return;

    // While the pages are more than 1% of SpaceSize (0.0215) from the snap target, the bingo lines
    // fade out and no input is taken.
    if(Mathf.Abs(TouchMove.getCorrectionTeaget() - TouchMove.getValue()) > TouchMove.SpaceSize*0.01f)
    {
      color.a = Mathf.SmoothDamp(color.a, 0.0f, ref currentVelocity, smoothTime);//from 1 to 0
      bingocontrol.setColor(color);
      return;
    }
    else
    {
      color.a = Mathf.SmoothDamp(color.a, 1.0f, ref currentVelocity, smoothTime);//from 0 to 1
      bingocontrol.setColor(color);
      // Bonuses are checked only once the lines are mostly visible again, so a payout never starts
      // mid-scroll.
      if(color.a> 0.8f)
      {
          ReceiveBingoBouns();
      }
    }

  	if (Input.GetButtonUp("Fire1"))
    {
    	RaycastHit  hit;
    	
    	Vector3 temp_pos = Input.mousePosition;
		temp_pos.z = 1000.0f;
      
      // Only objects on the "Item" layer can be hit, so blacked-out items on unbought pages and
      // locked items are ignored.
      if (Physics.Raycast(Camera.mainCamera.transform.position, Camera.mainCamera.ScreenToWorldPoint(temp_pos), out hit, 1000.0f, 1<<LayerMask.NameToLayer("Item")))
      {
        // The hit object's CEffect is cast to the ItemReview that CreateItem adds. The back button
        // is registered with it, scrolling pauses and the background is dimmed.
        CEffect scrp = hit.transform.root.gameObject.GetComponent<CEffect>();
        ((ItemReview)scrp).AddRevirwEvent(DrawBackButton);
		StartCoroutine(scrp.StartEffect(gameObject));
		TouchMove.Pause();
		BG_Mask.SendMessage("OnFadout");

		TeaetItem = hit.transform.root.gameObject;
      }
    }
  }

    void OnGUI()
    {
      Firework.Draw();
      GUI.color = new Color(1.0f,1.0f,1.0f,Maskalpha);
      GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),TEX_MASK);
      GUI.color = Color.white;

      GUI.DrawTexture(CFitScreen.GetFitScreen(MoneyPos, false),Tex_Money);
      // When the money digits report false, a minus sign is drawn to their left.
      if(!MoneyNumber.Darw(GameManager.Money.ToString(),MoneyNumber_Pos,-5.0f,Alignment.LEFT))
      {
        GameManager.Temp_Rect.x = MoneyNumber_Pos.x - MoneyNumber.getDefaultOffsetSize_X()+10;
        GameManager.Temp_Rect.y = MoneyNumber_Pos.y;
        GameManager.Temp_Rect.width  = TEX_minus.width;
        GameManager.Temp_Rect.height  = TEX_minus.height;
        GUI.DrawTexture(CFitScreen.GetFitScreen(GameManager.Temp_Rect, false),TEX_minus);
      }

      MoneyFadout.Darw(MoneyPos);

      if(bsellbutton)
      {
        //sell button show
        ITEM eitem = TeaetItem.GetComponent<Item>().getItem();

        // Shows the item's rarity stars. The sell button below is disabled while only one copy is
        // owned, so the last copy cannot be sold.
        DrawRarityStar(GameManager.getInstance().getRarity(eitem));
        //only 1 item don't be sell
        if(GameManager.n_ItemNumber[(int)eitem]<=1)
          GUI.enabled = false;
        else
          GUI.enabled = true;

        //sell button
        if(GUI.Button(CFitScreen.GetFitScreen(Rect_Button_SELL, false),string.Empty,SellStyle))
        {
          GameManager.getInstance().SellItem(eitem);
          SoundManager.getInstance().PlaySE(SE.SE_ADDMONEY);
        }

        int itemprice = GameManager.getInstance().getprice(eitem);
        GUI.DrawTexture(CFitScreen.GetFitScreen(price_pos, false),GameManager.getInstance().getTexture(TEXTURE.TEX_COLLECTION_MONEY));

        price_v2pos.y = 615.0f;
        // The position shifts 50 left for the symbol cell and is restored before the price digits
        // are drawn; y is forced to 615 every frame.
        price_v2pos.x -= 50.0f;
        tex_ItemNumber.Darw(price_v2pos,BONUS_MONEY);

        price_v2pos.x += 50.0f;
        tex_ItemNumber.Darw(itemprice.ToString(),price_v2pos,-10.0f,Alignment.RIGHT);


        Vector2 temp_v2 = v2_ItemNumber;
        int num = GameManager.getInstance().GetItemNumber((int)eitem);
        string tempstr = num.ToString();
        // Pads the count to two digits, so 7 becomes "07".
        if(num<BONUS_MONEY)
          tempstr = "0" + tempstr;

        temp_v2.x += 240.0f;
        temp_v2.y += 500.0f;
        tex_ItemNumber.Darw(temp_v2,BONUS_MONEY);

        temp_v2.x += 80.0f;
        temp_v2.y -= 15.0f;
        MoneyNumber.Darw(tempstr,temp_v2,-5.0f,Alignment.RIGHT);
        temp_v2.x += 145.0f;
      }


      // The count grid and arrows are drawn only while the unlock panel is not showing.
      if(!UnlockPage())
      {
          if (GameManager.IsPause())
            return;

          // getPage is negated to give the page index, and each arrow hides at its own end of the
          // range.
          if(-TouchMove.getPage()!=TouchMove.PageRange.x)
          	FadoutArrow_L.Darw(ArrowRect_LEFT);
          if(-TouchMove.getPage()!=TouchMove.PageRange.y)
        		FadoutArrow_R.Darw(ArrowRect_RIGHT);

          for(int i=0;i<StarPosArray.Length;i++)
          {
              StatObj[i].Darw(StarPosArray[i]);
          }

          Vector2 temp_v2 = v2_ItemNumber;

          string tempstr;
          int itemindex = 0;
          GUI.color = color;

          for(int i=0;i<3;i++)
          {
            for(int o=0;o<3;o++)
            {

              // The current page's counts start at index page*9. Each cell sits 145 units right of
              // the previous one, and each row sits 200 units lower.
              tempstr = GameManager.n_ItemNumber[itemindex+(-TouchMove.getPage())*9].ToString();
              if(GameManager.n_ItemNumber[itemindex+(-TouchMove.getPage())*9]<BONUS_MONEY)
                tempstr = "0" + tempstr;

              temp_v2.x -= 60.0f;
              tex_ItemNumber.Darw(temp_v2,BONUS_MONEY);
              temp_v2.x += 60.0f;

              tex_ItemNumber.Darw(tempstr,temp_v2,-10.0f,Alignment.RIGHT);
              temp_v2.x += 145.0f;

              itemindex++;
            }
            temp_v2.x = v2_ItemNumber.x;
            temp_v2.y+=200.0f;
          }
          GUI.color = Color.white;
      }

      bingoeffect.Draw();
      if(isgetOnBonus)
          return;

      // Escape also triggers this. The game is paused before loading, and the pause check just
      // above stops the button from firing again meanwhile.
      if(DrawBackButton())
      {
          if (GameManager.IsPause())
              return;
          
          SoundManager.getInstance().PlaySE(SE.SE_BACK);
          GameManager.Pause();
          if(SceneManager.toCollectiom)//Collection -> MainGame
          {
              SceneSwitch.getInstance().LoadLevelAsync("MainGame",true);
          }
          else
          {
              SceneSwitch.getInstance().LoadLevelAsync("Title",false);
          }
      }
  }

  private bool UnlockPage()
  {
    
    bool result = false;

    // A negative price means no page is left to buy, so the mask fades out and false is returned.
    if(GameManager.getInstance().getUnlockPagePrice()<0)
    {
      Maskalpha -= Time.deltaTime*GameManager.getElapsedTime();
      if(Maskalpha<=0.0f)
          Maskalpha = 0.0f;
      return result;
    }

    // The purchase panel appears only on the last page of the reachable range.
    if(-TouchMove.getPage() == TouchMove.PageRange.y)
    {
      // With too little money, every control drawn until GUI.enabled is reset below is disabled,
      // including the buy button.
      if(GameManager.Money < GameManager.getInstance().getUnlockPagePrice())
        GUI.enabled = false;

      int price = GameManager.getInstance().getUnlockPagePrice();
      Rect temprect = price_pos;
      temprect.y = 450.0f;
      //money box pic and money
      GUI.DrawTexture(CFitScreen.GetFitScreen(temprect, false),GameManager.getInstance().getTexture(TEXTURE.TEX_COLLECTION_MONEY));
      Vector2 temp = price_v2pos;
      temp.y = 460.0f;
      temp.x = price_v2pos.x - 50.0f;
      tex_ItemNumber.Darw(temp,BONUS_MONEY);
      temp.x = price_v2pos.x + 20.0f;
      tex_ItemNumber.Darw(price.ToString(),temp,-10.0f,Alignment.RIGHT);

      // display lock
      temprect.width  = TEX_LOCK.width;
      temprect.height = TEX_LOCK.height;
      temprect.x = 240.0f - temprect.width*0.5f;
      temprect.y = 350.0f;

      GUI.DrawTexture(CFitScreen.GetFitScreen(temprect, false),TEX_LOCK);

      if(GUI.Button(CFitScreen.GetFitScreen(rect_unlockpage, false),string.Empty,style_unlockpage))
      {
        SoundManager.getInstance().PlaySE(SE.SE_BILLING);
        // After a purchase, the range is recomputed as in Start and the newest page's nine items
        // are moved onto the "Item" layer.
        GameManager.getInstance().UnlockPage();//unlock page
        if(GameManager.getInstance().IsMaxPage())
          TouchMove.PageRange = new Vector2(0,GameManager.getInstance().getPageUnlockNumber()-1);//沒開都不給動
        else
          TouchMove.PageRange = new Vector2(0,GameManager.getInstance().getPageUnlockNumber());//沒開都不給動
        UnlockItem(GameManager.getInstance().getPageUnlockNumber()-1);//Item unlock
      }

      GUI.enabled = true;
      result = true;
    }

    // The mask eases toward 0.8 alpha while the panel is shown and back toward 0 otherwise.
    if(result)
    {
      //mask fade in
      Maskalpha += Time.deltaTime*GameManager.getElapsedTime();
      if(Maskalpha>=0.8f)
        Maskalpha = 0.8f;
    }
    else
    {
          //mask fade out
          Maskalpha -= Time.deltaTime*GameManager.getElapsedTime();
          if(Maskalpha<=0.0f)
            Maskalpha = 0.0f;
    }

    return result;
  }

  public void UnlockItem(int ipage)
  {
    for(int i=0;i<9;i++)
    {
      string objstr = null;
      // Builds the clone name with a three-digit index; page 1 slot 3 is index 12, giving
      // "doll012_(Clone)". All nine objects must exist under these names.
      if(ipage*9+i < 10) 
        objstr = "doll00" + (ipage*9+i).ToString() + "_(Clone)";
      else
        objstr = "doll0" + (ipage*9+i).ToString() + "_(Clone)";
      GameObject go = GameObject.Find(objstr);
      go.layer = LayerMask.NameToLayer("Item");
    }
  }

  private void DrawRarityStar(RARITY irarity)
  {
    DarwStar.getInstace().Darw(new Vector2(117.0f,530.0f),(int)irarity);
  }

  private void ReceiveBingoBouns()
  {
    //每頁5條線
    int pageoffset = (-TouchMove.getPage())*5;

    int bingolock = GM.getBingoLock();
    int receivestate = GM.getReceiveState();
    
    for(int i=0;i<5;i++)
    {
      if(((bingolock>>pageoffset+i)&1)==1)
      {
        // Lines already paid out are simply lit.
        if(((receivestate>>pageoffset+i)&1)==1)
        {
          bingocontrol.setLineEnable((BingoControl.BINGOLINE)i,true);
        }
        else
        {
            // At most one new line is paid per call; once isgetOnBonus is set, later lines wait
            // until the effect ends.
            if(isgetOnBonus)
              continue;
          // The line is marked received and saved before the payout starts, so it is paid only
          // once.
          receivestate|=1<<(pageoffset+i);//first open
          GM.setReceiveState(receivestate);
          bingocontrol.ActiveEffect((BingoControl.BINGOLINE)i,gameObject);
          if(i != 4)
            StartCoroutine(BonusEvent(BONUS_MONEY,0.1f));
          isgetOnBonus = true;
          TouchMove.Pause();
        }
      }
      else//bingo_border_off
      {
        bingocontrol.setLineEnable((BingoControl.BINGOLINE)i,false);
      }
    }
  }

  private bool DrawBackButton()
  {
    return GUI.Button(CFitScreen.GetFitScreen(Button_MenuList_Back, true),string.Empty,StyleBack) || Input.GetKeyDown(KeyCode.Escape);
  }

  private void OnEffectActiveEnd()
  {
    bsellbutton = true;
  }

  private void OnEffectEndEvent()
  {
    GameManager.UnPause();
    TouchMove.UnPause();
  }

  private void OnEffectEndEnter()
  {
    bsellbutton = false;
    BG_Mask.SendMessage("OnFadIn");
  }

  /// <summary>
  /// Clears the bonus state, shrinks the banner and lets the pages scroll again. BingoEffect also
  /// sends this message once its shrink ends.
  /// </summary>
  private void OnBingoControlEffectEnd()
  {
    isgetOnBonus = false;
    bingoeffect.Sleep();
    TouchMove.UnPause();
  }

  //煙火
  private void OnBingoControlRequestEffectEnd()
  {
    // Opens the banner with this object as the receiver of its end message and launches the
    // firework, whose end pays one more coin.
    bingoeffect.Active(gameObject);
    Firework.Active(Vector2.zero,time);
  }

  private void OnFireworkEffectEnd()
  {
    StartCoroutine(BonusEvent(1,0.05f));
  }

  private IEnumerator BonusEvent(int inumber,float IntervalTime)
  {
    // Pays inumber coins one at a time, waiting IntervalTime before each one; 10 coins at 0.1
    // seconds take about one second.
    for (int i = 0; i < inumber; ++i)
    {
      yield return new WaitForSeconds(IntervalTime);
      MoneyFadout.Active();
      GameManager.getInstance().AddMoney(1);
      SoundManager.getInstance().PlaySE(SE.SE_ADDMONEY);
    }
  }
}
