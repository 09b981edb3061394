/*
 * Continues the job tests through jobs 11 to 19 with the same Play commands and checks.
 * ToCollection opens the collection screen from the title, and Z reads a named object's world z.
 * LabelY reads where the last label with a given text was drawn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests2
{
	static void ToCollection()
	{
		Play.Run("press TITLE_BUTTON_COLLECTION", "wait 4");
	}

	static float Z(string name)
	{
		return GameObject.Find(name).transform.position.z;
	}

	/// <summary>
	/// Takes the last Engine.Drawn record that starts with label and the text, and parses its
	/// fourth space-separated field. A text containing a space would shift that field, and if
	/// nothing matches, Last throws.
	/// </summary>
	static int LabelY(string text)
	{
		return int.Parse(Engine.Drawn.Last(d => d.StartsWith("label " + text + " ")).Split(' ')[3]);
	}

	// Job 11: review a won item, sell one of two, take it back.
	[Fact]
	public void ReviewAndSell()
	{
		Play.NewGame();
		GameManager.n_ItemNumber[0] = 2;
		ToCollection();
		Play.Run("click 127 250", "wait 2");
		// Opening item 0 brings its doll forward past z -7, and Back returns it to -6.3.
		Assert.True(Z("doll000_(Clone)") < -7f);
		Assert.True(Play.Drew("draw StarOn 117 530"));
		Assert.True(Play.Drew("draw TEX_COLLECTION_MONEY 140 600"));
		Play.Run("press BTN_SELL", "wait 1");
		// Selling one of two copies pays 2, taking money from 10 to 12, and saves at once. The
		// last copy cannot be sold, so its button is drawn disabled.
		Assert.Equal(12, GameManager.Money);
		Assert.Equal(1, GameManager.n_ItemNumber[0]);
		Assert.Equal(12, PlayerPrefs.GetInt("Money"));
		Assert.True(Play.Drew("button BTN_SELL 300 680 120 60 disabled"));
		Play.Run("press BTN_BACK", "wait 2");
		Assert.Equal(-6.3f, Z("doll000_(Clone)"), 2);
		Assert.False(Play.Drew("button BTN_SELL"));
		Assert.True(Play.Drew("button BTN_BACK"));
	}

	// Job 12: page 2 costs 20 coins; one coin short the button is disabled.
	[Fact]
	public void UnlockAPage()
	{
		Play.NewGame();
		GameManager.Money = 19;
		ToCollection();
		Play.Run("drag 400 400 80 400", "wait 2");
		// Nineteen coins are one short of the 20 the page costs, so the button is disabled and a
		// press changes nothing. With 25 coins the unlock leaves 5.
		Assert.True(Play.Drew("button BTN_UNLOCKPAGE 140 500 200 100 disabled"));
		Play.Run("press BTN_UNLOCKPAGE", "wait 0.5");
		Assert.Equal(19, GameManager.Money);
		GameManager.Money = 25;
		Play.Run("wait 0.1", "press BTN_UNLOCKPAGE", "wait 1");
		Assert.Equal(5, GameManager.Money);
		Assert.Equal(2, PlayerPrefs.GetInt("PageLock"));
		Assert.False(Play.Drew("button BTN_UNLOCKPAGE"));
		Assert.True(Play.Drew("draw TEX_PAGEARROW_R"));
	}

	// Job 13: a new line pays +10 (not the centre), the banner, fireworks of 20 rockets; once.
	[Theory]
	[InlineData(1, 40)]
	[InlineData(16, 30)]
	public void BingoBonus(int line, int money)
	{
		Play.NewGame();
		// BingoLock is written before Boot so the line counts as unlocked but not yet paid. After
		// payment the receive state equals the line, so a second visit pays nothing and shows no
		// banner.
		PlayerPrefs.SetInt("BingoLock", line);
		PlayerPrefs.Save();
		Play.Boot();
		ToCollection();
		Play.Run("wait 1");
		Assert.True(Play.Drew("draw TEX_COLLECTION_BINGOTEXT"));
		Assert.True(Play.Drew("draw TEX_MONEY"));
		Play.Run("wait 3", "click 240 400", "wait 3");
		Assert.Equal(money, GameManager.Money);
		Assert.Equal(line, GameManager.getInstance().getReceiveState());
		Play.Run("press BTN_BACK", "wait 4");
		ToCollection();
		Play.Run("wait 4");
		Assert.Equal(money, GameManager.Money);
		Assert.False(Play.Drew("draw TEX_COLLECTION_BINGOTEXT"));
		Assert.True(Play.Drew("draw BingoLine"));
	}

	// Job 14: plays, gets, failures, percent and kinds collected; Back.
	[Fact]
	public void Score()
	{
		Play.NewGame();
		GameManager.cPlayerInfo.Total = 7;
		GameManager.cPlayerInfo.TotalGet = 3;
		// Seven plays and three gets give four failures. Nine of 45 kinds owned is 20 percent,
		// drawn as 2 at x 390 and 0 at x 420.
		for (int i = 0; i < 9; i++)
		{
			GameManager.n_ItemNumber[i] = 1;
		}
		Play.Run("press TITLE_BUTTON_SCORE", "wait 4");
		Assert.True(Play.Drew("draw NUMBER_SCORE[7] 420 150"));
		Assert.True(Play.Drew("draw NUMBER_SCORE[3] 420 250"));
		Assert.True(Play.Drew("draw NUMBER_SCORE[4] 420 350"));
		Assert.True(Play.Drew("draw NUMBER_SCORE[2] 390 450"));
		Assert.True(Play.Drew("draw NUMBER_SCORE[0] 420 450"));
		Assert.True(Play.Drew("draw NUMBER_SCORE[9] 420 550"));
		Play.Run("press BTN_BACK", "wait 4");
		Assert.True(Play.Drew("button TITLE_BUTTON_START"));
	}

	// Job 15: the credits scroll up and start again at the bottom; Back.
	[Fact]
	public void About()
	{
		Play.NewGame();
		Play.Run("press TITLE_BTN_ABOUT", "wait 4");
		int first = LabelY("Program");
		Play.Run("wait 5");
		int later = LabelY("Program");
		Assert.True(later < first);
		Play.Run("wait 5");
		// A y more than 300 greater than the earlier one means the text started again at the
		// bottom.
		Assert.True(LabelY("Program") > later + 300);
		Play.Run("press BTN_BACK", "wait 4");
		Assert.True(Play.Drew("button TITLE_BUTTON_START"));
	}

	// Job 16: swipe through the pages inside the range, arrows at the ends; Back.
	[Fact]
	public void Tutorial()
	{
		Play.NewGame();
		Play.Run("press TITLE_BUTTON_TUTORAIL", "wait 4");
		Assert.True(Play.Drew("draw TUTORIAL_1 0 0"));
		Assert.True(Play.Drew("draw TEX_PAGEARROW_R"));
		Assert.False(Play.Drew("draw TEX_PAGEARROW_L"));
		// Three drags from page 1 would go past page 3, but the view stays on page 3, the last,
		// which shows only the left arrow.
		Play.Run("drag 400 400 80 400", "wait 1", "drag 400 400 80 400", "wait 1", "drag 400 400 80 400", "wait 1");
		Assert.True(Play.Drew("draw TUTORIAL_3 0 0"));
		Assert.True(Play.Drew("draw TEX_PAGEARROW_L"));
		Assert.False(Play.Drew("draw TEX_PAGEARROW_R"));
		Play.Run("press BTN_BACK", "wait 4");
		Assert.True(Play.Drew("button TITLE_BUTTON_START"));
	}

	// Job 17: a drag moves the catchers and another one comes to the middle; a tap starts the curtain.
	[Fact]
	public void Arcade()
	{
		Play.NewGame();
		Play.Run("load Arcade", "wait 1");
		Assert.Equal(0f, GameObject.Find("Catcher0(Clone)").transform.position.x);
		// A 100-pixel drag moves the row so the Catcher0 clone is gone and Catcher1 or Catcher2
		// lies within 1.5 of x 0.
		Play.Run("drag 400 400 300 400", "wait 2");
		Assert.Null(GameObject.Find("Catcher0(Clone)"));
		Assert.Contains(new[] { "Catcher1(Clone)", "Catcher2(Clone)" }, n => Mathf.Abs(GameObject.Find(n).transform.position.x) <= 1.5f);
		Assert.Null(GameObject.Find("Fade"));
		Play.Run("click 240 400", "wait 0.2");
		Assert.NotNull(GameObject.Find("Fade"));
		Assert.True(Play.Drew("draw CLOSE"));
	}

	// Job 18: the app sent to the background saves, and the next run shows it all.
	[Fact]
	public void SaveAndRestore()
	{
		Play.NewGame();
		Play.StartGame();
		Play.Run("press TEX_START", "wait 2");
		GameManager.n_ItemNumber[5] = 3;
		GameManager.getInstance().UnLockBingo(3);
		GameManager.getInstance().UnLockItemLock(0);
		GameManager.getInstance().setReceiveState(8);
		// The pause command must save everything set above, because Boot reads the save again.
		Play.Run("pause");
		Play.Boot();
		Assert.Equal(9, GameManager.Money);
		Assert.Equal(1, GameManager.cPlayerInfo.Total);
		Assert.Equal(3, GameManager.n_ItemNumber[5]);
		Assert.True(GameManager.getInstance().isUnLockBingo(3));
		Assert.Equal(8, GameManager.getInstance().getReceiveState());
		// 254 has bit 0 clear, which is the lock that UnLockItemLock(0) opened.
		Assert.Equal(254, GameManager.getInstance().getItemLockStatus());
		Assert.True(Play.Drew("draw NUMBER_MONEY[9]"));
	}

	// Job 19: the spotlight faces the claw, the claw sounds as it moves (not when SE is off), TitleBG draws.
	[Fact]
	public void SceneHelpers()
	{
		Play.NewGame();
		Play.StartGame();
		Play.Run("press TEX_START", "wait 2", "screen", "hold BTN_LEFT 0.5");
		Assert.True(Play.Heard("SE_CCATCHERMOVE"));
		Vector3 look = GameObject.Find("Catcher").transform.position - GameObject.Find("Spotlight").transform.position;
		// The spotlight's forward must match the unit direction to the catcher within 0.01.
		Assert.True(Vector3.Distance(look.normalized, GameObject.Find("Spotlight").transform.forward) < 0.01f);
		// Pressing SEON mutes sound effects, so the claw then moves without a sound.
		Play.Run("press TEX_MENU", "wait 0.5", "press TEX_CONFIGSEON", "press TEX_CONFIGBACK", "wait 1", "screen", "hold BTN_RIGHT 0.5");
		Assert.False(Play.Heard("SE_CCATCHERMOVE"));
		Play.Run("load Arcade", "wait 0.1");
		Assert.True(Play.Drew("draw TITLE_BG 0 0 480 800"));
	}
}
