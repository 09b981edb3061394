/*
 * Drives the game through Play's text commands (press, click, drag, hold, wait, put, key, load,
 * quit) and checks the result in GameManager's static state, in PlayerPrefs, and in the draw and
 * sound records read by Play.Drew, Play.Heard and Engine.Drawn. Each test begins with Play.NewGame
 * and depends on the order of its own Run steps. TimeBack ages the coin timer through reflection,
 * and Doll builds the name a cloned prize carries.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// One test a job, jobs 1 to 10 of JOBS.md, through the start's own scenes.
public class JobTests1
{
	/// <summary>
	/// Moves LastTime back by the given minutes, so the next frame sees that much time passed
	/// without real waiting. Both fields are looked up by name, so if either is renamed GetField
	/// returns null and the call throws NullReferenceException.
	/// </summary>
	static void TimeBack(int minutes)
	{
		BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
		object timer = typeof(GameManager).GetField("time2coin", flags).GetValue(GameManager.getInstance());
		FieldInfo last = typeof(TimetoCoin).GetField("LastTime", flags);
		last.SetValue(timer, ((DateTime)last.GetValue(timer)).AddMinutes(-minutes));
	}

	/// <summary>
	/// The index is padded to three digits: 7 gives doll007_(Clone).
	/// </summary>
	static string Doll(int index)
	{
		return "doll" + index.ToString("000") + "_(Clone)";
	}

	[Fact]
	public void Job01_BootMakesANewSaveOrLoadsItAndShowsTitle()
	{
		Play.NewGame();
		Assert.Equal(10, GameManager.Money);
		Assert.Equal(10, PlayerPrefs.GetInt("Money"));
		Assert.Equal(new int[45], GameManager.n_ItemNumber);
		Assert.Equal(10, GameManager.getInstance().getItemInGameList().Length);
		Assert.True(Play.Heard("BGM_TITLE"));
		Assert.True(Play.Drew("button TITLE_BUTTON_START"));
		// Money 10 is drawn digit by digit, with the tens at x 250 and the units at x 280. After
		// the restart, 7 has its single digit in the units place.
		Assert.True(Play.Drew("draw NUMBER_MONEY[1] 250 410"));
		Assert.True(Play.Drew("draw NUMBER_MONEY[0] 280 410"));

		GameManager.Money = 7;
		// Money that was changed only in memory must come back after quit and a new Boot.
		Play.Run("quit");
		Play.Boot();
		Assert.Equal(7, GameManager.Money);
		Assert.True(Play.Drew("draw NUMBER_MONEY[7] 280 410"));
	}

	[Theory]
	[InlineData("TITLE_BUTTON_START", "SceneManager")]
	[InlineData("TITLE_BUTTON_COLLECTION", "Collection")]
	[InlineData("TITLE_BUTTON_TUTORAIL", "Tutorail")]
	[InlineData("TITLE_BUTTON_SCORE", "Score")]
	[InlineData("TITLE_BTN_ABOUT", "About")]
	public void Job02_TitleMenuOpensEachScreenAndEscapeQuits(string button, string screen)
	{
		Play.NewGame();
		Play.Run("press " + button, "wait 0.2");
		Assert.True(GameManager.IsPause());
		Assert.True(Play.Drew("draw CLOSE 0 "));
		Play.Run("wait 4");
		Assert.NotNull(GameObject.Find(screen));
		Assert.Null(GameObject.Find("Menu"));
		Assert.False(GameManager.IsPause());

		Play.Run("load Title", "wait 1");
		GameManager.Money = 6;
		// Money 6 was set only in memory, so finding it in PlayerPrefs shows that quitting through
		// Escape saved the prefs.
		Play.Run("key Escape");
		Assert.True(Engine.Quitting);
		Assert.Equal(6, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void Job03_ConfigSwitchesSoundClosesAndLeavesTheGame()
	{
		Play.NewGame();
		Play.Run("key Menu", "wait 0.1");
		Assert.True(Play.Drew("draw TEX_CONFIGBOX"));
		Assert.True(GameManager.IsPause());
		SoundManager sound = SoundManager.getInstance();
		Play.Run("press TEX_CONFIGBGMON", "press TEX_CONFIGSEON");
		Assert.True(sound.getBGM().mute);
		Assert.True(sound.isSEMute());
		Assert.True(Play.Drew("button TEX_CONFIGBGMOFF"));
		Engine.Played.Clear();
		Play.Run("press TEX_CONFIGBACK", "wait 0.1");
		Assert.False(Play.Heard("SE_SELECT"));
		Assert.False(Play.Drew("draw TEX_CONFIGBOX"));
		Assert.False(GameManager.IsPause());

		Play.Run("press TITLE_BUTTON_CONFIG", "wait 0.1", "press TEX_CONFIGSEOFF", "key Escape");
		Assert.False(sound.isSEMute());
		Play.StartGame();
		Play.Run("press TEX_MENU", "wait 0.1", "press TEX_CONFIGBACKTITLE", "wait 4");
		Assert.NotNull(GameObject.Find("Menu"));
		Assert.False(GameManager.IsPause());
		Play.Run("press TITLE_BUTTON_CONFIG", "wait 0.1", "press TEX_CONFIGEXIT");
		Assert.True(Engine.Quitting);
	}

	[Fact]
	public void Job04_CoinShopFailsUnpaidAndDisablesPacksPast9999()
	{
		Play.NewGame();
		Play.Run("key Menu", "wait 0.1", "press TEX_CONFIG_IGB", "wait 0.1");
		Assert.True(Play.Drew("button BTN_70COIN 100 360"));
		// The purchase fails and money stays at 10. A click at 400 200 closes the box and ends the
		// pause.
		Play.Run("press BTN_70COIN", "wait 0.2");
		Assert.True(Play.Drew("draw TW_BuyFailed"));
		Play.Run("click 400 200", "wait 0.2");
		Assert.False(Play.Drew("button BTN_70COIN"));
		Assert.False(GameManager.IsPause());
		Assert.Equal(10, GameManager.Money);

		// With 9800 coins, the 150 pack would give 9950 and stays enabled. The 250 pack would
		// reach 10050, past 9999, so its button is drawn with the disabled flag.
		GameManager.Money = 9800;
		Play.Run("key Menu", "wait 0.1", "press TEX_CONFIG_IGB", "wait 0.1");
		Assert.Contains("button BTN_150COIN 100 430 120 60", Engine.Drawn);
		Assert.Contains("button BTN_250COIN 100 500 120 60 disabled", Engine.Drawn);
		Play.Run("press BTN_CANCEL", "wait 0.1");
		Assert.False(Play.Drew("button BTN_70COIN"));
		Assert.False(GameManager.IsPause());
	}

	[Fact]
	public void Job05_CoinsComeEveryThreeMinutesUpTo20()
	{
		Play.NewGame();
		// Money 5 and a save time ten minutes back give three full three-minute spans, so the boot
		// pays 3 coins and money becomes 8.
		PlayerPrefs.SetInt("Money", 5);
		PlayerPrefs.SetString("TimeDate", DateTime.Now.AddMinutes(-10).Ticks.ToString());
		PlayerPrefs.Save();
		Play.Boot();
		Assert.Equal(8, GameManager.Money);

		// Each TimeBack(3) adds one more span: 8 becomes 9, then 10 with SE_ADDMONEY heard. At 20
		// the cap holds.
		TimeBack(3);
		Play.Run("wait 0.1");
		Assert.Equal(9, GameManager.Money);
		Play.StartGame();
		Engine.Played.Clear();
		TimeBack(3);
		Play.Run("wait 0.1");
		Assert.Equal(10, GameManager.Money);
		Assert.True(Play.Heard("SE_ADDMONEY"));
		GameManager.Money = 20;
		TimeBack(3);
		Play.Run("wait 0.1");
		Assert.Equal(20, GameManager.Money);

		GameManager.Money = 5;
		Play.Run("quit");
		// Two hours back is 40 spans, but starting from 5 the total stops at the cap of 20.
		PlayerPrefs.SetString("TimeDate", DateTime.Now.AddHours(-2).Ticks.ToString());
		PlayerPrefs.Save();
		Play.Boot();
		Assert.Equal(20, GameManager.Money);
	}

	[Fact]
	public void Job06_ACoinPlaysTheClawAndAMissFails()
	{
		Play.NewGame();
		Play.StartGame();
		Play.Run("press TEX_START", "wait 2");
		Assert.Equal(9, GameManager.Money);
		Assert.Equal(1, GameManager.cPlayerInfo.Total);

		Transform catcher = GameObject.Find("Catcher").transform;
		Play.Run("hold BTN_RIGHT 1");
		// Holding right for a second carries the catcher past x 2.7 and hides the right arrow.
		// Moving left brings both back.
		Assert.True(catcher.position.x > 2.7f);
		Assert.False(Play.Drew("button BTN_RIGHT"));
		Play.Run("hold BTN_LEFT 1", "wait 0.1");
		Assert.True(catcher.position.x < 2.7f);
		Assert.True(Play.Drew("button BTN_RIGHT"));

		Play.Run("press BTN_GET", "wait 2");
		Assert.True(catcher.position.y < 4f);
		Play.Run("wait 12");
		Assert.True(Play.Heard("SE_FAILED"));
		Assert.Equal(5f, catcher.position.y, 2);
		Assert.True(Play.Drew("button TEX_START"));

		GameManager.Money = 0;
		Play.Run("wait 0.1");
		Assert.True(Play.Drew("draw MSG_NOMONEY"));
		Assert.False(Play.Drew("button TEX_START"));

		// Two prizes touch the claw and one leaves: the other still stops it at once.
		GameManager.Money = 1;
		Play.Run("wait 0.1", "press TEX_START", "wait 2");
		int[] items = GameManager.getInstance().getItemInGameList();
		Vector3 claw = GameObject.Find("Claw").transform.position;
		// Invariant formatting writes the numbers with a dot as the decimal point whatever the
		// culture. The two dolls sit 0.4 on either side of the claw in z.
		Play.Run(FormattableString.Invariant($"put {Doll(items[1])} {claw.x} {claw.y} {claw.z - 0.4f}"),
			FormattableString.Invariant($"put {Doll(items[2])} {claw.x} {claw.y} {claw.z + 0.4f}"),
			"put " + Doll(items[1]) + " 0 0.5 0", "press BTN_GET", "wait 1");
		Assert.Equal(5f, catcher.position.y, 1);
	}

	[Fact]
	public void Job07_APrizeInTheChuteIsShownCountedAndReplaced()
	{
		Play.NewGame();
		int won = GameManager.getInstance().getItemInGameList()[0];
		// page is the first item of the won item's row of nine. For example, won 13 gives page 9,
		// and items 9 to 17 except 13 are set to one, so winning 13 completes the row.
		int page = won / 9 * 9;
		for (int i = page; i < page + 9; i++)
		{
			GameManager.n_ItemNumber[i] = i == won ? 0 : 1;
		}
		Play.StartGame();
		Play.Run("press TEX_START", "wait 2", "press BTN_GET", "wait 4", "put " + Doll(won) + " 2.4 0.5 2.4", "wait 8");
		Assert.True(Play.Drew("draw TEXT_YOUGETIT"));
		Assert.True(Play.Drew("draw TEX_NEW"));
		Assert.True(Play.Drew("draw StarOn 112 320"));
		Assert.True(Play.Drew("draw TEX_COLLECTION_BINGOTEXT"));

		Play.Run("click 240 400", "wait 2");
		Assert.False(Play.Drew("draw TEXT_YOUGETIT"));
		Assert.False(GameManager.IsPause());
		Assert.Equal(1, GameManager.n_ItemNumber[won]);
		Assert.Equal(1, GameManager.cPlayerInfo.TotalGet);
		Assert.Equal(1, PlayerPrefsX.GetIntArray("ItemNumber")[won]);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalGet"));
		Assert.NotNull(GameObject.Find(Doll(GameManager.getInstance().getItemInGameList()[0])));
		// A full row unlocks bingo won/9*5 and clears lock bit won/9. For won 13 that is bingo 5
		// and bit 1.
		Assert.True(GameManager.getInstance().isUnLockBingo(won / 9 * 5));
		Assert.Equal(0, GameManager.getInstance().getItemLockStatus() >> (won / 9) & 1);
	}

	[Fact]
	public void Job08_ShuffleCostsThreeCoinsAndRefillsTheMachine()
	{
		Play.NewGame();
		Play.StartGame();
		GameManager.Money = 2;
		int[] before = GameManager.getInstance().getItemInGameList();
		// Two coins are fewer than the three a shuffle costs, so money stays and the very same
		// list array is kept.
		Play.Run("press BTN_SHUFFLE", "wait 4");
		Assert.Equal(2, GameManager.Money);
		Assert.Same(before, GameManager.getInstance().getItemInGameList());

		GameManager.Money = 10;
		Play.Run("press BTN_SHUFFLE", "wait 4");
		int[] after = GameManager.getInstance().getItemInGameList();
		Assert.Equal(7, GameManager.Money);
		Assert.NotEqual(before, after);
		Assert.Equal(after, PlayerPrefsX.GetIntArray("ItemInGameNumber"));
		foreach (int item in after)
		{
			Assert.NotNull(GameObject.Find(Doll(item)));
		}
		Assert.True(Play.Drew("button TEX_START"));
	}

	[Fact]
	public void Job09_ASwipeTurnsTheViewAndTheArrowsFollow()
	{
		Play.NewGame();
		Play.StartGame();
		Play.Run("press TEX_START", "wait 2", "hold BTN_RIGHT 1");
		Assert.False(Play.Drew("button BTN_RIGHT"));
		Transform camera = GameObject.Find("Main Camera").transform;
		Transform catcher = GameObject.Find("Catcher").transform;
		// A 320-pixel right-to-left drag turns the view to page -1 with the camera at x 7. The
		// arrows follow the view, so BTN_UP then moves the catcher towards lower x.
		Play.Run("drag 400 400 80 400", "wait 2");
		Assert.Equal(-1, TouchMove.getPage());
		Assert.Equal(7f, camera.position.x, 1);
		Assert.True(Play.Drew("button BTN_RIGHT"));
		Assert.False(Play.Drew("button BTN_DOWN"));
		float x = catcher.position.x;
		Play.Run("hold BTN_UP 0.5");
		Assert.True(catcher.position.x < x);

		Play.Run("drag 40 400 460 400", "wait 2", "drag 40 400 460 400", "wait 2");
		Assert.Equal(1, TouchMove.getPage());
		Assert.Equal(-7f, camera.position.x, 1);
	}

	[Fact]
	public void Job10_CollectionShowsCountsPagesBlackItemsAndLocks()
	{
		Play.NewGame();
		GameManager.n_ItemNumber[0] = 2;
		Play.Run("press TITLE_BUTTON_COLLECTION", "wait 4");
		Assert.True(Play.Drew("draw TEX_COLLECTION_NUMBER[2] 120 300"));
		Assert.True(Play.Drew("draw TEX_PAGEARROW_R"));
		Assert.False(Play.Drew("draw TEX_PAGEARROW_L"));
		Assert.NotNull(GameObject.Find("Lock(Clone)"));
		// Item 1 is not owned, so its doll is drawn black, with a red value of 0.
		Assert.Equal(0f, GameObject.Find(Doll(1)).renderer.material.color.r);

		// Clicking 240 250 on an unowned item opens no sell button. Clicking 127 250 picks item 0,
		// which is owned twice, and does open it.
		Play.Run("click 240 250", "wait 2");
		Assert.False(Play.Drew("button BTN_SELL"));
		Play.Run("click 127 250", "wait 2");
		Assert.True(Play.Drew("button BTN_SELL"));
		Play.Run("press BTN_BACK", "wait 2");

		Play.Run("drag 400 400 100 400", "wait 2", "drag 400 400 100 400", "wait 2");
		Assert.Equal(-1, TouchMove.getPage());
		Assert.True(Play.Drew("draw TEX_LOCK"));
		Play.Run("drag 100 400 400 400", "wait 2");
		Assert.Equal(0, TouchMove.getPage());

		// Debug.LogError always writes to standard error, so the capture catches any error.
		// Dragging further right from page 0 must leave both the page and the capture unchanged.
		TextWriter stderr = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		Play.Run("drag 100 400 400 400");
		Console.SetError(stderr);
		Assert.Equal(0, TouchMove.getPage());
		Assert.Equal("", errors.ToString());
	}
}
