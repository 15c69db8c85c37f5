/*
 * Plays the three games from the Home select screen and reads each score directly from the game
 * manager's shared instance rather than from the UI. Play makes the picks, chooses a game and
 * confirms. UpGopher waits for a clickable gopher, and Score picks the manager by game name. Each
 * method continues from the state its earlier steps left, such as accrued score or cards already
 * matched, so assertions compare against values captured just before each action.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The three games and their end panel through the game scenes, loaded beside Home by the game select's confirm.
public class GameTests
{
	/// <summary>
	/// Opens the game select, clicks each pick under UI/SelectGame in order, then the game and
	/// Confirm. Only the output of that last batch, including a 0.1 second wait, is returned.
	/// </summary>
	static string Play(Session s, string game, params string[] picks)
	{
		s.Run("click UI/Bottom/Game");
		s.Run(picks.Select(p => "click UI/SelectGame/" + p).ToArray());
		return s.Run("click UI/SelectGame/" + game, "click UI/SelectGame/Level/Confirm", "wait 0.1");
	}

	/// <summary>
	/// Builds Game01/RowN/HoleM from the gopher's parent and its own name, so it fits only game
	/// one's gophers.
	/// </summary>
	static string PathOf(Component c) { return "Game01/" + c.transform.parent.name + "/" + c.name; }

	/// <summary>
	/// Scans the nine holes, rows 1 to 3 by holes 1 to 3, for the first gopher whose collider is
	/// on, waiting 0.25 seconds between scans. After 40 scans, about ten seconds, it throws.
	/// </summary>
	static EachGopher UpGopher(Session s)
	{
		for (int tries = 0; tries < 40; tries++)
		{
			EachGopher up = Enumerable.Range(1, 3).SelectMany(r => Enumerable.Range(1, 3).Select(h => s.Find("Game01/Row" + r + "/Hole" + h)))
				.Select(go => go.GetComponent<EachGopher>()).FirstOrDefault(g => g.mCol.enabled);
			if (up != null) return up;
			s.Run("wait 0.25");
		}
		throw new Exception("no gopher came up");
	}

	static float Score(string game)
	{
		// Any name other than Game01 or Game02 falls through to game three.
		return game == "Game01" ? Game01Manager.Share.scoreValue.finalTarVal
			: game == "Game02" ? Game02Manager.Share.scoreValue.finalTarVal : Game03Manager.Share.scoreValue.finalTarVal;
	}

	[Fact]
	public void GophersScoreTheAskedKanaCostForOthersAndEndWithTheTimeBar()
	{
		using Session s = new Session().NewPlayer();
		Play(s, "Game1", "Word/Hira", "Word/Columns/a");
		Assert.Equal("a", s.Text("Game01/Question"));

		EachGopher right = UpGopher(s);
		// The answer label is overwritten with か from the asked a column before the click, so the
		// hit counts as right whatever the gopher showed.
		right.mAnsLb.text = "か";
		s.Run("click " + PathOf(right));
		Assert.InRange(Score("Game01"), 400, 700);
		Assert.True(right.mCorrectSpt.gameObject.activeSelf);

		EachGopher wrong = UpGopher(s);
		float before = Score("Game01");
		// ん lies outside the a column, so the click costs exactly 1500.
		wrong.mAnsLb.text = "ん";
		s.Run("click " + PathOf(wrong));
		Assert.Equal(before - 1500, Score("Game01"));
		Assert.True(wrong.mWrongSpt.gameObject.activeSelf);

		EachGopher tip = UpGopher(s);
		// Holding the press for 0.6 seconds shows the tip, the English of the gopher's kana;
		// release hides it.
		s.Run("press " + PathOf(tip), "wait 0.6");
		Assert.True(tip.mTipsLb.gameObject.activeSelf);
		Assert.Equal(Word.GetWord(tip.mAnsLb.text).ENG, tip.mTipsLb.text);
		s.Run("release " + PathOf(tip));
		Assert.False(tip.mTipsLb.gameObject.activeSelf);

		// A bar set to end 0.2 seconds from now is empty after 0.3 seconds. The game then ends and
		// the end panel shows the score as a whole number.
		Game01Manager.Share.timeBar.SetUpBar(DateTime.Now.AddSeconds(0.2), 1f);
		s.Run("wait 0.3");
		Assert.Equal(0f, s.Find("Game01/TimeBar").GetComponent<UIProgressBar>().value);
		Assert.Equal(((int)Score("Game01")).ToString(), s.Text("Common/EndGame/Score"));
	}

	[Fact]
	public void FishAsksUntilEveryKanaIsAnsweredThenEnds()
	{
		using Session s = new Session().NewPlayer();
		Play(s, "Game2", "Word/Hira", "Word/Rows/w");
		bool missed = false;
		// Each pass waits 0.3 seconds, then finds the letter whose label matches the answer and
		// whose collider is on. A pass is skipped when the question is hidden or no letter fits.
		// At most 40 passes run before the end panel must show.
		for (int step = 0; step < 40 && !s.Shown("Common/EndGame"); step++)
		{
			s.Run("wait 0.3");
			Game02Manager game = Game02Manager.Share;
			string answer = game.GetTypeWordString(game.mQuesWord, Each02Ans.theAnsType);
			string letter = new[] { "A", "B", "C", "D" }.FirstOrDefault(l => s.Text("Game02/Answers/" + l + "/Text") == answer
				&& s.Find("Game02/Answers/" + l).GetComponent<BoxCollider>().enabled);
			if (!s.Shown("Game02/Fish/Question") || letter == null) continue;
			float before = Score("Game02");
			// On the first answered question only, the three other letters are clicked first.
			// Together they cost at least 3 × 800 = 2400 and leave the remaining count unchanged.
			if (!missed)
			{
				missed = true;
				string remain = s.Text("Game02/Remain");
				foreach (string other in new[] { "A", "B", "C", "D" }.Where(l => l != letter))
					s.Run("click Game02/Answers/" + other);
				Assert.True(Score("Game02") <= before - 3 * 800);
				Assert.Equal(remain, s.Text("Game02/Remain"));
				before = Score("Game02");
			}
			s.Run("click Game02/Answers/" + letter);
			Assert.True(Score("Game02") >= before + 2500);
		}
		Assert.True(s.Shown("Common/EndGame/Score"));
		Assert.Equal("剩「魚」數: 0", s.Text("Game02/Remain"));
	}

	[Fact]
	public void MatchedCardsStayOpenAndScoreOthersCostAndClose()
	{
		using Session s = new Session().NewPlayer();
		Play(s, "Game3", "VocabTab", "Vocab/Tabs/Weather");
		Transform grid = s.Find("Game03/Grid").transform;
		// Cards are read in grid order, so card i is clicked as Pair(Clone)#i+1.
		Each03Pair[] cards = Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).GetComponent<Each03Pair>()).ToArray();
		Assert.Equal(16, cards.Length);
		s.Run("click Game03/Ready");
		Assert.False(s.Shown("Game03/Ready"));
		Assert.True(cards.All(c => c.coverObj.activeSelf));

		Each03Pair first = cards[0], other = cards.First(c => c.mVocab != first.mVocab);
		// A mismatched pair plays Wrong and puts the score below zero. After 1.1 seconds the first
		// card is not marked correct and its cover is back at the origin.
		Assert.Contains("[sound] Wrong", s.Run("click Game03/Grid/Pair(Clone)#1", "click Game03/Grid/Pair(Clone)#" + (Array.IndexOf(cards, other) + 1)));
		Assert.True(Score("Game03") < 0);
		s.Run("wait 1.1");
		Assert.False(first.correctObj.activeSelf);
		Assert.Equal(Vector3.zero, first.coverObj.transform.localPosition);

		// Cards already matched are skipped; each other card is clicked with its same-vocab twin,
		// marking both. Eight pairs push the score past 8 × 9000 = 72000.
		foreach (Each03Pair card in cards.ToArray())
		{
			if (card.correctObj.activeSelf) continue;
			Each03Pair twin = cards.First(c => c != card && c.mVocab == card.mVocab);
			s.Run("click Game03/Grid/Pair(Clone)#" + (Array.IndexOf(cards, card) + 1), "click Game03/Grid/Pair(Clone)#" + (Array.IndexOf(cards, twin) + 1));
			Assert.True(card.correctObj.activeSelf && twin.correctObj.activeSelf);
		}
		Assert.True(Score("Game03") > 8 * 9000);
		Assert.True(s.Shown("Common/EndGame/Score"));
	}

	[Fact]
	public void EndPanelKeepsTheBestScoreAndAKeyPaysTheCoinsAndGoesBack()
	{
		using Session s = new Session().NewPlayer();
		// The game-one best of 5 must stay untouched when game three ends.
		PlayerPrefs.SetInt("BestScore_Game01", 5);
		Play(s, "Game3", "Word/Hira", "Word/Rows/w");
		s.Run("click Game03/Ready");
		Game03Manager.Share.Scoring(1234);
		Game03Manager.Share.GameEnd();
		s.Run("wait 0.1");
		Assert.Equal("1234", s.Text("Common/EndGame/Score"));
		Assert.Equal("0", s.Text("Common/EndGame/Best"));
		Assert.False(s.Shown("Common/EndGame/DoubleCoin"));
		Assert.Equal(1234, PlayerPrefs.GetInt("BestScore_Game03"));
		Assert.Equal(5, PlayerPrefs.GetInt("BestScore_Game01"));

		// A key press pays the score as coins, leaving 1234, and goes back to the game select with
		// the back sound and the outside music.
		string back = s.Run("key", "wait 0.5");
		Assert.Equal(1234, PlayerInfo.Share.plyInfo.PLY_Money);
		Assert.False(s.Shown("Game03") || s.Shown("Common/EndGame"));
		Assert.Contains("[sound] BackFX", back);
		Assert.Contains("[music] OutsideBGM", back);
		Assert.True(s.Shown("UI/SelectGame/Game1"));
		// Buying the first shop item afterwards leaves 1214, so that item costs 20.
		s.Run("click UI/Bottom/Home", "click UI/Bottom/Shop", "click UI/Shop/Scroll/Grid/ShopItem(Clone)#1", "click Common/PopUp/YesNo/Yes", "wait 2");
		Assert.Equal("1214", s.Text("UI/Top/Money"));
	}

	[Fact]
	public void InGameSettingsOpenTheRevisionAndQuit()
	{
		using Session s = new Session().NewPlayer();
		Play(s, "Game2", "VocabTab", "Vocab/Tabs/Animal");
		s.Run("click Game02/Setting");
		Assert.True(s.Shown("Game02/SettingPanel/Quit"));
		s.Run("click Game02/SettingPanel/Revision");
		Assert.True(s.Shown("Common/Revision/Chart"));
		s.Run("click Common/Revision/Close", "click Game02/SettingPanel/Close");
		Assert.False(s.Shown("Game02/SettingPanel"));
		s.Run("click Game02/Setting");
		// Quit brings back the outside music and removes the game.
		Assert.Contains("[music] OutsideBGM", s.Run("click Game02/SettingPanel/Quit", "wait 0.5"));
		Assert.False(s.Shown("Game02"));
	}

	[Fact]
	public void ADoubleCoinItemDoublesOnlyTheGameItIsUsedFor()
	{
		using Session s = new Session().NewPlayer();
		// One double-coin item is bought, then game three is played twice for 100 points. The
		// first end shows DoubleCoin and pays 200; the second pays 100 because the item is gone.
		VELNOLOR_DataSaving.Share.BuyOne_DoubleCoinItem();
		foreach (int pay in new[] { 2, 1 })
		{
			int money = PlayerInfo.Share.plyInfo.PLY_Money;
			Play(s, "Game3", "Word/Hira", "Word/Rows/w");
			s.Run("click Game03/Ready");
			Game03Manager.Share.Scoring(100);
			Game03Manager.Share.GameEnd();
			s.Run("wait 0.1");
			Assert.Equal(pay == 2, s.Shown("Common/EndGame/DoubleCoin"));
			s.Run("key", "wait 0.5");
			Assert.Equal(money + 100 * pay, PlayerInfo.Share.plyInfo.PLY_Money);
		}
	}
}
