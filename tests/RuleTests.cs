using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests
{
	static GameManager Gm
	{
		get { return GameManager.getInstance(); }
	}

	/// <summary>
	/// Calls the private CheckBingo method on the CatcherGet instance by reflection, so a single
	/// prize index can be checked without playing a round.
	/// </summary>
	static bool Bingo(int index)
	{
		MethodInfo m = typeof(CatcherGet).GetMethod("CheckBingo", BindingFlags.NonPublic | BindingFlags.Instance);
		return (bool)m.Invoke(CatcherGet.getInstance(), new object[] { index });
	}

	/// <summary>
	/// Passes only if each of the four arrow buttons was drawn exactly when it is named in shown.
	/// </summary>
	static void Arrows(params string[] shown)
	{
		foreach (string b in new[] { "LEFT", "RIGHT", "UP", "DOWN" })
		{
			Assert.Equal(shown.Contains(b), Play.Drew("button BTN_" + b));
		}
	}

	// A line of page 1 sets bit 5+line once; the centre item sets 5+4; one line leaves the treasure locked.
	[Theory]
	[InlineData(0, new[] { 0, 1, 2 })]
	[InlineData(1, new[] { 0, 3, 6 })]
	[InlineData(2, new[] { 8, 7, 6 })]
	[InlineData(3, new[] { 8, 5, 2 })]
	[InlineData(4, new[] { 4 })]
	public void BingoLineSetsItsBit(int bit, int[] items)
	{
		Play.NewGame();
		Play.StartGame();
		// Page 1 items sit at 9 + position. For bit 2, items {8,7,6} set counts 17 and 16 first,
		// and 15 is the prize, so the expected lock is 1 << 7 = 128.
		int won = 9 + items[items.Length - 1];
		for (int i = 0; i < items.Length - 1; i++)
		{
			GameManager.n_ItemNumber[9 + items[i]] = 1;
		}
		// The centre line has one item, so there is no half-filled state to check.
		if (items.Length > 1)
		{
			Assert.False(Bingo(won));
			Assert.Equal(0, Gm.getBingoLock());
		}
		GameManager.n_ItemNumber[won] = 1;
		Assert.True(Bingo(won));
		Assert.Equal(1 << (5 + bit), Gm.getBingoLock());
		// A second check on the same prize returns false because the line's bit is already set.
		Assert.False(Bingo(won));
		Assert.Equal(255, Gm.getItemLockStatus());
	}

	// Winning the prize that completes the four lines of page 1 sets bits 5-8 and unlocks that page's treasure.
	[Fact]
	public void FourLinesWonUnlockThePageTreasure()
	{
		Play.NewGame();
		int[] counts = new int[45];
		// Page positions 0-3 and 5-7 are owned, which leaves the centre (13) and position 8 (17)
		// missing.
		foreach (int i in new[] { 9, 10, 11, 12, 14, 15, 16 })
		{
			counts[i] = 1;
		}
		PlayerPrefsX.SetIntArray("ItemNumber", counts);
		// Every in-game slot holds item 17, so whichever doll the claw grabs is prize 17.
		PlayerPrefsX.SetIntArray("ItemInGameNumber", Enumerable.Repeat(17, 10).ToArray());
		PlayerPrefs.Save();
		Play.Boot();
		Play.StartGame();
		Play.Run("press TEX_START", "wait 2", "press BTN_GET", "wait 6", "put doll017_(Clone) 2.4 0.5 2.4", "wait 4");
		Assert.Equal(1, GameManager.n_ItemNumber[17]);
		// 0xF << 5 is 480, bits 5-8. The centre is still missing, so bit 9 stays clear. 253 is 255
		// with bit 1 cleared.
		Assert.Equal(0xF << 5, Gm.getBingoLock());
		Assert.Equal(253, Gm.getItemLockStatus());
		Assert.True(Play.Drew("draw TEX_COLLECTION_BINGOTEXT"));
	}

	// Rolls stay on the unlocked pages; a treasure comes only from a page whose treasure is unlocked.
	[Fact]
	public void ItemRollKeepsToUnlockedPagesAndTreasures()
	{
		Play.NewGame();
		// Rolls are random, so each check runs 300 times. Before any unlock, rolls stay within
		// page 0 and never give its treasure, INDEX004.
		for (int i = 0; i < 300; i++)
		{
			Assert.InRange((int)Gm.getItemIndexUseItemTable(), 0, 8);
			Assert.NotEqual(ITEM.INDEX004, Gm.getItemIndexUseItemTable());
			Assert.NotEqual(RARITY.RARITY_4, Gm.getRarity(Gm.getItemIndexUseRarity(RARITY.RARITY_4)));
		}
		GameManager.Money = 100;
		// Costs 20 of the 100 coins. Treasure 0 is then unlocked, and page 1 opens without its
		// treasure, INDEX013.
		Gm.UnlockPage();
		Gm.UnLockItemLock(0);
		HashSet<ITEM> seen = new HashSet<ITEM>();
		for (int i = 0; i < 300; i++)
		{
			ITEM t = Gm.getItemIndexUseItemTable();
			ITEM r = Gm.getItemIndexUseRarity(RARITY.RARITY_4);
			Assert.InRange((int)t, 0, 17);
			Assert.NotEqual(ITEM.INDEX013, t);
			Assert.True(r == ITEM.INDEX004 || Gm.getRarity(r) != RARITY.RARITY_4);
			seen.Add(t);
			seen.Add(r);
		}
		Assert.Contains(ITEM.INDEX004, seen);
		// These two may fail by chance if 300 rolls never hit them.
		Assert.Contains(seen, t => t >= ITEM.INDEX009);
	}

	[Fact]
	public void PagesCostTwentyToFiftyUpToTheLast()
	{
		Play.NewGame();
		GameManager.Money = 200;
		int[] prices = { 20, 30, 40, 50 };
		for (int i = 0; i < prices.Length; i++)
		{
			Assert.Equal(i + 1, Gm.getPageUnlockNumber());
			Assert.False(Gm.IsMaxPage());
			Assert.Equal(prices[i], Gm.getUnlockPagePrice());
			int before = GameManager.Money;
			Gm.UnlockPage();
			Assert.Equal(before - prices[i], GameManager.Money);
		}
		Assert.True(Gm.IsMaxPage());
		Assert.Equal(-1, Gm.getUnlockPagePrice());
		Gm.UnlockPage();
		// 200 - (20+30+40+50) = 60. The call made at the last page takes nothing.
		Assert.Equal(60, GameManager.Money);
		Assert.Equal(5, Gm.getPageUnlockNumber());
		Assert.Equal(5, PlayerPrefs.GetInt("PageLock"));
	}

	// AddMoney stays within -10..9999; a time coin never lifts the coins past 20.
	[Fact]
	public void MoneyKeepsItsBounds()
	{
		Play.NewGame();
		Gm.AddMoney(20000);
		Assert.Equal(9999, GameManager.Money);
		Gm.AddMoney(-30000);
		Assert.Equal(-10, GameManager.Money);
		GameManager.Money = 19;
		// OnAddMoney adds one coin up to 20: 19 becomes 20, and at 20 nothing changes.
		Gm.SendMessage("OnAddMoney");
		Assert.Equal(20, GameManager.Money);
		Gm.SendMessage("OnAddMoney");
		Assert.Equal(20, GameManager.Money);
	}

	// Boot adds a coin per whole 3 minutes away (up to 20) and moves the saved time on by those intervals.
	[Theory]
	[InlineData(3, 7, 5)]
	[InlineData(5, 120, 20)]
	[InlineData(25, 60, 25)]
	public void BootAddsTheCoinsOfTheTimeAway(int money, int minutes, int expected)
	{
		Play.NewGame();
		long then = DateTime.Now.AddMinutes(-minutes).Ticks;
		PlayerPrefs.SetInt("Money", money);
		PlayerPrefs.SetString("TimeDate", then.ToString());
		PlayerPrefs.Save();
		Play.Boot();
		Assert.Equal(expected, GameManager.Money);
		// The saved time moves on by whole 3-minute steps only, even when the cap drops coins: 7
		// minutes moves it by 6.
		Assert.Equal(then + TimeSpan.FromMinutes(minutes / 3 * 3).Ticks, long.Parse(PlayerPrefs.GetString("TimeDate")));
	}

	[Theory]
	[InlineData(0, 2)]
	[InlineData(1, 3)]
	[InlineData(3, 4)]
	[InlineData(4, 5)]
	public void SellPaysByRarity(int item, int price)
	{
		Play.NewGame();
		GameManager.Money = 10;
		GameManager.n_ItemNumber[item] = 3;
		Assert.Equal(price, Gm.getprice((ITEM)item));
		Gm.SellItem((ITEM)item);
		Assert.Equal(10 + price, GameManager.Money);
		Assert.Equal(2, GameManager.n_ItemNumber[item]);
		Assert.Equal(10 + price, PlayerPrefs.GetInt("Money"));
		Assert.Equal(2, PlayerPrefsX.GetIntArray("ItemNumber")[item]);
	}

	// A save with fewer counts than items: counts kept, padded with zeros, saved back.
	[Fact]
	public void ShortSaveIsPadded()
	{
		Play.NewGame();
		int[] old = Enumerable.Range(1, 30).ToArray();
		PlayerPrefsX.SetIntArray("ItemNumber", old);
		PlayerPrefs.Save();
		Play.Boot();
		int[] padded = old.Concat(new int[15]).ToArray();
		Assert.Equal(padded, GameManager.n_ItemNumber);
		Assert.Equal(padded, PlayerPrefsX.GetIntArray("ItemNumber"));
	}

	// A wall shuts the direction moved into; leaving it opens the opposite one.
	[Fact]
	public void WallShutsAndLeavingOpensTheArrow()
	{
		Play.NewGame();
		Play.StartGame();
		Play.Run("press TEX_START", "wait 2");
		Arrows("LEFT", "RIGHT", "UP", "DOWN");
		Play.Run("hold BTN_RIGHT 1", "wait 0.2");
		Arrows("LEFT", "UP", "DOWN");
		Play.Run("hold BTN_LEFT 1", "wait 0.2");
		Arrows("LEFT", "RIGHT", "UP", "DOWN");
	}

	// The shut arrow turns with the view: TurnLeft (a swipe right) shuts UP instead of RIGHT (TurnRight: Job09).
	[Fact]
	public void ArrowsFollowTheViewToTheLeft()
	{
		Play.NewGame();
		Play.StartGame();
		Play.Run("press TEX_START", "wait 2", "hold BTN_RIGHT 1", "drag 40 300 400 300", "wait 2");
		Arrows("LEFT", "RIGHT", "DOWN");
	}

	[Fact]
	public void NegativeNumberDrawsOnlyItsDigits()
	{
		Play.NewGame();
		// A 300-pixel strip cut into 10 glyphs gives each digit a 30-pixel cell.
		Texture2D strip = new Texture2D(300, 40);
		strip.name = "N";
		GUIOffset offset = new GUIOffset(strip, 10, 1);
		Engine.Drawn.Clear();
		Assert.False(offset.Darw("-57", new Vector2(100f, 10f), 0f, Alignment.RIGHT));
		// With right alignment the last digit is drawn at x = 100 and '5' one cell left at 70. The
		// minus sign draws nothing, and the call returns false.
		Assert.Equal(new[] { "draw N[5] 70 10 30 40", "draw N[7] 100 10 30 40" }, Engine.Drawn);
		Assert.True(offset.Darw("57", new Vector2(100f, 10f), 0f, Alignment.RIGHT));
	}
}
