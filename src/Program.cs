/*
 * Registers a builder method for each scene number and name. Each builder creates its scene's
 * GameObjects, adds their components and fills the public fields those components read. BuildInit
 * must run before any other builder: it creates the GameManager with one placeholder texture per
 * TEXTURE value, one clip per SE value and the 45 item templates, and later builders read textures
 * back from that GameManager. Texture sizes matter because the drawing code sizes its rects from
 * tex.width and tex.height.
 */
using System;
using UnityEngine;

// The start: builds in code the scenes that Unity would load (their objects and the inspector
// values their scripts read), loads Init and hands stdin to the engine stand-in's command reader.
public static class Program
{
	/// <summary>
	/// Number of item templates built in BuildInit; it sizes both go_ItemList and e_ItemRatityList,
	/// and item i is given the ITEM value i.
	/// </summary>
	public const int ItemNumber = 45;

	/// <summary>
	/// Rarity pattern repeated every nine items through i % 9: item 13 takes index 4, which is
	/// RARITY_4, and the 45 items run through the pattern five times.
	/// </summary>
	private static readonly RARITY[] PageRarity =
	{
		RARITY.RARITY_1, RARITY.RARITY_2, RARITY.RARITY_1,
		RARITY.RARITY_3, RARITY.RARITY_4, RARITY.RARITY_1,
		RARITY.RARITY_2, RARITY.RARITY_1, RARITY.RARITY_3,
	};

	/// <summary>
	/// Registration comes first so the Init builder is known when "load Init" runs. Init is loaded
	/// before stdin is read because the other builders and scene scripts rely on the GameManager it
	/// creates.
	/// </summary>
	public static void Main()
	{
		RegistScenes();
		Engine.Execute("load Init");
		Engine.Execute("wait 1");
		Engine.Run(Console.In);
	}

	public static void RegistScenes()
	{
		// Scene numbers 0 and 2 to 8 are used, and none is registered as 1. Names must match the
		// strings used when loading by name, such as "Title" in BuildAbout.
		Engine.AddScene(0, "Init", BuildInit);
		Engine.AddScene(2, "Title", BuildTitle);
		Engine.AddScene(3, "MainGame", BuildMainGame);
		Engine.AddScene(4, "Collection", BuildCollection);
		Engine.AddScene(5, "Tutorail", BuildTutorail);
		Engine.AddScene(6, "Score", BuildScore);
		Engine.AddScene(7, "About", BuildAbout);
		Engine.AddScene(8, "Arcade", BuildArcade);
	}

	/// <summary>
	/// Creates a blank named texture; the size given here is what GetEffect.DrawText and
	/// SceneSwitch later use as on-screen width and height.
	/// </summary>
	private static Texture2D Tex(string name, int width, int height)
	{
		Texture2D tex = new Texture2D(width, height);
		tex.name = name;
		return tex;
	}

	/// <summary>
	/// Valid only once BuildInit has run, because it reads the GameManager instance's texture list.
	/// </summary>
	private static Texture2D Tex(TEXTURE index)
	{
		return GameManager.getInstance().getTexture(index);
	}

	private static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// A null parent leaves the object at the root.
	/// </summary>
	private static GameObject Obj(string name, Vector3 position, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.transform.parent = parent;
		return go;
	}

	private static SphereCollider Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		return sphere;
	}

	/// <summary>
	/// Builds zero-size rects stacked stepY apart: Rects(500, 400, 80, 4) gives y = 400, 480, 560
	/// and 640, all at x = 500.
	/// </summary>
	private static Rect[] Rects(float x, float y, float stepY, int number)
	{
		Rect[] rects = new Rect[number];
		for (int i = 0; i < number; i++)
		{
			rects[i] = new Rect(x, y + stepY * i, 0f, 0f);
		}
		return rects;
	}

	private static void BuildInit()
	{
		GameObject go = Obj("GameManager", Vector3.zero);
		go.tag = "GameManager";
		GameManager gameManager = go.AddComponent<GameManager>();
		gameManager.TeagetScreenWidth = 480f;
		gameManager.TeagetScreenHeight = 800f;
		gameManager.DefaultMoney = 10;
		// One texture per TEXTURE value below MAX, named after that value, so slot i holds the
		// texture for TEXTURE value i. Digit strips get 300 by 40, names ending in _BG get the
		// full 480 by 800, and all others get 120 by 60.
		gameManager.TextureList = new Texture2D[(int)TEXTURE.MAX];
		for (int i = 0; i < gameManager.TextureList.Length; i++)
		{
			string name = ((TEXTURE)i).ToString();
			if (name.StartsWith("NUMBER") || name == "TEX_COLLECTION_NUMBER")
			{
				gameManager.TextureList[i] = Tex(name, 300, 40);
			}
			else if (name.EndsWith("_BG"))
			{
				gameManager.TextureList[i] = Tex(name, 480, 800);
			}
			else
			{
				gameManager.TextureList[i] = Tex(name, 120, 60);
			}
		}

		gameManager.go_SoundManager = Obj("SoundManager", Vector3.zero);
		SoundManager soundManager = gameManager.go_SoundManager.AddComponent<SoundManager>();
		soundManager.AudioArray = new AudioClip[(int)SE.MAX];
		// Likewise one clip per SE value, named after it, so slot i holds the clip for SE value i.
		for (int i = 0; i < soundManager.AudioArray.Length; i++)
		{
			soundManager.AudioArray[i] = Clip(((SE)i).ToString());
		}

		gameManager.GetTextEffect = Obj("GetTextEffect", Vector3.zero, go.transform);
		gameManager.GetTextEffect.AddComponent<GetEffect>();

		gameManager.go_ItemList = new GameObject[ItemNumber];
		gameManager.e_ItemRatityList = new RARITY[ItemNumber];
		for (int i = 0; i < ItemNumber; i++)
		{
			// Names are "doll", a three-digit index and an underscore, e.g. doll007_ for i = 7.
			// All components are added before Engine.Prefab is called on the object.
			GameObject item = Obj("doll" + i.ToString("000") + "_", Vector3.zero);
			item.tag = "Item";
			item.AddComponent<Item>().item = (ITEM)i;
			item.AddComponent<ItemScale>();
			Sphere(item, 0.3f, false);
			item.AddComponent<Rigidbody>();
			item.AddComponent<Renderer>();
			gameManager.go_ItemList[i] = Engine.Prefab(item);
			gameManager.e_ItemRatityList[i] = PageRarity[i % 9];
		}

		Close_Vertical fade = Obj("Fade", Vector3.zero).AddComponent<Close_Vertical>();
		fade.CloseTime = 0.3f;
		fade.CloseTeture = Tex("CLOSE", 480, 400);
		fade.BlackTeture = Tex("BLACK", 480, 400);

		// SceneSwitch and StoreKitManager call DontDestroyOnLoad in their Awake, so building them
		// once in Init keeps them available in later scenes.
		Obj("SceneSwitch", Vector3.zero).AddComponent<SceneSwitch>();
		Obj("GameConfig", Vector3.zero).AddComponent<GameConfig>();
		Obj("StoreKitManager", Vector3.zero).AddComponent<StoreKitManager>();
	}

	/// <summary>
	/// Title and MainGame each get their own shop object through this helper; rect_box has zero
	/// size, with only its corner set at (60, 250).
	/// </summary>
	private static void AddInAppPurchases()
	{
		InAppPurchases shop = Obj("InAppPurchases", Vector3.zero).AddComponent<InAppPurchases>();
		shop.TEX_999COIN = Tex("BTN_999COIN", 120, 60);
		shop.TEX_999COIN_DOWN = Tex("BTN_999COIN_DOWN", 120, 60);
		shop.fspace = 70f;
		shop.rect_box = new Rect(60f, 250f, 0f, 0f);
	}

	private static void BuildTitle()
	{
		Menu_Button menu = Obj("Menu", Vector3.zero).AddComponent<Menu_Button>();
		menu.tex_pos = new Rect(0f, 0f, 480f, 800f);
		menu.GameNamePos = new Rect(90f, 80f, 0f, 0f);
		menu.StarPos = new Vector2(200f, 0f);
		menu.StarPosArray = new Vector2[] { new Vector2(60f, 120f), new Vector2(400f, 160f) };
		// Four menu rects start at x = 500, past the 480-unit layout width set in BuildInit, and
		// two others start at x = -200, left of it. The EndPositionMarquee fields hold x = 180 and
		// x = 20.
		menu.Position = Rects(500f, 400f, 80f, 4);
		menu.EndPositionMarquee = new Vector2(180f, 0f);
		menu.Position_Other = Rects(-200f, 640f, 80f, 2);
		menu.EndPositionMarquee_Other = new Vector2(20f, 0f);
		menu.MoneyNumber_Pos = new Vector2(100f, 10f);
		AddInAppPurchases();
	}

	private static void BuildMainGame()
	{
		// The MainCamera tag is what Camera.mainCamera looks up, and ItemScale uses that camera to
		// place items in front of it.
		GameObject camera = Obj("Main Camera", new Vector3(0f, 5f, -7f));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraControl>();

		GameObject sceneManager = Obj("SceneManager", Vector3.zero);
		sceneManager.tag = "SceneManager";
		sceneManager.AddComponent<SceneManager>();
		Obj("TouchMove", Vector3.zero).AddComponent<TouchMove>();
		AddInAppPurchases();

		// Catcher, claw and chute share x = z = 2.4. The claw hangs 0.5 below the catcher at y =
		// 4.5, and the chute sits at y = 0.5.
		GameObject catcher = Obj("Catcher", new Vector3(2.4f, 5f, 2.4f));
		Sphere(catcher, 0.3f, true);
		catcher.AddComponent<AudioSource>().clip = Clip("SE_CCATCHERMOVE");
		catcher.AddComponent<CatcherSE>();
		CatcherControl control = catcher.AddComponent<CatcherControl>();
		control.GUIRect_START = new Rect(180f, 620f, 120f, 60f);
		control.GUIRect_Shuffle = new Rect(330f, 620f, 120f, 60f);
		control.Style_Shuffle.normal.background = Tex("BTN_SHUFFLE", 120, 60);
		control.Rect_StartBox = new Rect[] { new Rect(20f, 560f, 120f, 60f), new Rect(20f, 700f, 120f, 60f) };
		control.GUIRect_UP = new Rect(200f, 600f, 80f, 60f);
		control.GUIRect_DOWN = new Rect(200f, 720f, 80f, 60f);
		control.GUIRect_LEFT = new Rect(110f, 660f, 80f, 60f);
		control.GUIRect_RIGHT = new Rect(290f, 660f, 80f, 60f);
		control.GUIRect_GET = new Rect(380f, 560f, 80f, 80f);
		control.GUIRect_MSG = new Rect(90f, 300f, 300f, 200f);
		control.f_DownTime = 4f;
		control.f_MoveSpeed = 0.02f;
		control.f_AnimationSpeed = 1f;
		control.Theta = 1.2f;
		control.FirstSpeed = 20f;
		control.TimeScale = 10f;

		control.go_Claw = Obj("Claw", new Vector3(2.4f, 4.5f, 2.4f), catcher.transform);
		control.go_Claw.tag = "Collision";
		Sphere(control.go_Claw, 0.3f, true);
		control.go_Claw.AddComponent<ClawBodyTrigger>();
		// The stub's Animation indexer creates the "Take 001" state on first access, so this line
		// both adds that state and sets its length to 1.
		control.go_Claw.AddComponent<Animation>()["Take 001"].length = 1f;
		control.ClawList = new GameObject[2];
		control.ClawList2 = new GameObject[2];
		for (int i = 0; i < 4; i++)
		{
			// Arm offsets: i % 2 picks x -0.25 or +0.25, and i < 2 picks z -0.25 or +0.25. So arm
			// 0 is at (2.15, 4.2, 2.15) and arm 3 is at (2.65, 4.2, 2.65). Arms 0 and 1 go to
			// ClawList, and arms 2 and 3 go to ClawList2.
			GameObject arm = Obj("Arm" + i, new Vector3(2.4f + (i % 2 == 0 ? -0.25f : 0.25f), 4.2f, 2.4f + (i < 2 ? -0.25f : 0.25f)), control.go_Claw.transform);
			arm.tag = "Collision";
			Sphere(arm, 0.15f, true);
			arm.AddComponent<ClawTrigger>();
			if (i < 2)
			{
				control.ClawList[i] = arm;
			}
			else
			{
				control.ClawList2[i - 2] = arm;
			}
		}
		control.go_CatcherBody = Obj("CatcherBody", catcher.transform.position, catcher.transform);
		control.go_CatcherBody.AddComponent<Renderer>();
		control.go_CatcherBody.AddComponent<CatcherBody>();
		control.go_Lightline = Obj("Lightline", catcher.transform.position, catcher.transform);
		control.go_Particle = Obj("ClawParticle", catcher.transform.position, catcher.transform);
		control.go_Particle.AddComponent<ParticleEmitter>();
		control.ClawEffect1 = Obj("ClawEffect1", catcher.transform.position, catcher.transform);
		control.ClawEffect1.AddComponent<Animation>();
		control.ClawEffect2 = Obj("ClawEffect2", catcher.transform.position, catcher.transform);
		control.ClawEffect2.AddComponent<Animation>();
		control.shuffleeffect = Obj("ShuffleEffect", new Vector3(0f, 2f, 0f)).AddComponent<ParticleEmitter>();

		// Four spheres of radius 100, centred 103 units out on plus and minus x and z. Their near
		// surfaces lie 3 units from the origin on each side, bounding the square from -3 to 3 on x
		// and z.
		Vector3[] walls = { new Vector3(103f, 5f, 0f), new Vector3(-103f, 5f, 0f), new Vector3(0f, 5f, 103f), new Vector3(0f, 5f, -103f) };
		foreach (Vector3 wall in walls)
		{
			GameObject range = Obj("CatcherRange", wall);
			range.tag = "CatcherRange";
			Sphere(range, 100f, false);
		}

		GameObject chute = Obj("CatcherGet", new Vector3(2.4f, 0.5f, 2.4f));
		Sphere(chute, 0.4f, true);
		CatcherGet get = chute.AddComponent<CatcherGet>();
		get.GetFanEffect = Obj("GetFanEffect", new Vector3(0f, 3f, -5f));
		get.GetFanEffect.active = false;
		get.Particle = Obj("GetParticle", chute.transform.position, chute.transform);
		get.Particle.AddComponent<ParticleEmitter>();
		get.Particle.active = false;

		Obj("Spotlight", new Vector3(0f, 8f, 0f)).AddComponent<LookAt>().Teaget = catcher.transform;
	}

	private static void BuildCollection()
	{
		GameObject camera = Obj("Main Camera", new Vector3(0.026f, 1.99f, -10f));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Obj("TouchMove", Vector3.zero).AddComponent<TouchMove>();
		Obj("BingoControl", Vector3.zero).AddComponent<BingoControl>();

		Collection collection = Obj("Collection", Vector3.zero).AddComponent<Collection>();
		collection.TEX_LOCK = Tex("TEX_LOCK", 100, 100);
		collection.TEX_MASK = Tex("TEX_MASK", 480, 800);
		collection.TEX_minus = Tex("TEX_MINUS", 20, 40);
		// This is the only use of Tex(TEXTURE) in the builders, so Collection depends on Init
		// having been built first.
		collection.StyleBack.normal.background = Tex(TEXTURE.BTN_BACK);
		collection.SellStyle.normal.background = Tex("BTN_SELL", 120, 60);
		collection.style_unlockpage.normal.background = Tex("BTN_UNLOCKPAGE", 200, 100);
		collection.StarPosArray = new Vector2[] { new Vector2(60f, 120f) };
		collection.Button_MenuList_Back = new Rect(20f, 720f, 100f, 60f);
		collection.Rect_Button_SELL = new Rect(300f, 680f, 120f, 60f);
		collection.MoneyPos = new Rect(20f, 20f, 120f, 60f);
		collection.MoneyNumber_Pos = new Vector2(40f, 30f);
		collection.price_pos = new Rect(140f, 600f, 120f, 60f);
		collection.price_v2pos = new Vector2(200f, 615f);
		collection.ArrowRect_LEFT = new Rect(10f, 380f, 60f, 60f);
		collection.ArrowRect_RIGHT = new Rect(410f, 380f, 60f, 60f);
		collection.v2_ItemNumber = new Vector2(120f, 300f);
		collection.pos = new Vector2(240f, 700f);
		collection.time = 1f;
		collection.go_Lock = Engine.Prefab(new GameObject("Lock"));
		collection.BG_Mask = Obj("BG_Mask", new Vector3(0f, 2f, 0f));
		collection.BG_Mask.AddComponent<Renderer>();
		collection.BG_Mask.AddComponent<Collection_Background>();
	}

	private static void BuildTutorail()
	{
		Obj("TouchMove", Vector3.zero).AddComponent<TouchMove>();
		Tutorail tutorail = Obj("Tutorail", Vector3.zero).AddComponent<Tutorail>();
		tutorail.TextureArray = new Texture2D[] { Tex("TUTORIAL_1", 480, 800), Tex("TUTORIAL_2", 480, 800), Tex("TUTORIAL_3", 480, 800) };
		tutorail.Button_Back = new Rect(20f, 720f, 100f, 60f);
		tutorail.ArrowRect_LEFT = new Rect(10f, 380f, 60f, 60f);
		tutorail.ArrowRect_RIGHT = new Rect(410f, 380f, 60f, 60f);
	}

	private static void BuildScore()
	{
		Score score = Obj("Score", Vector3.zero).AddComponent<Score>();
		score.StarPosArray = new Vector2[] { new Vector2(400f, 80f) };
		score.Button_BackPos = new Rect(20f, 720f, 100f, 60f);
		// Five rects at x = 500 and y = 150, 250, 350, 450 and 550. Rects gives them zero size, so
		// the loop sets 200 by 60 on each array element in place.
		score.ScorePosList = Rects(500f, 150f, 100f, 5);
		for (int i = 0; i < score.ScorePosList.Length; i++)
		{
			score.ScorePosList[i].width = 200f;
			score.ScorePosList[i].height = 60f;
		}
		score.EndPos = new Vector2(40f, 0f);
		score.ValDistance = 380f;
	}

	private static void BuildAbout()
	{
		About about = Obj("About", Vector3.zero).AddComponent<About>();
		about.TitleSceneName = "Title";
		about.TitleSpace = 40f;
		about.NameSpace = 30f;
		about.equals = "-";
		about.Background = Tex("ABOUT_BG", 480, 800);
		about.Title = new string[] { "Program", "Graphic", "Sound" };
		about.Name = new string[] { "Programmer", "-", "Designer", "-", "Composer" };
		about.Button_MenuList_Back = new Rect(20f, 720f, 100f, 60f);
	}

	private static void BuildArcade()
	{
		Obj("TitleBG", Vector3.zero).AddComponent<TitleBG>().tex_pos = new Rect(0f, 0f, 480f, 800f);
		Arcade arcade = Obj("Arcade", Vector3.zero).AddComponent<Arcade>();
		arcade.f_Catcher_Distance = 3f;
		arcade.f_Catcher_SelectSpeed = 0.2f;
		// Three bare catcher templates, each passed through Engine.Prefab.
		arcade.go_CatcherList = new GameObject[3];
		for (int i = 0; i < arcade.go_CatcherList.Length; i++)
		{
			arcade.go_CatcherList[i] = Engine.Prefab(new GameObject("Catcher" + i));
		}
	}
}
