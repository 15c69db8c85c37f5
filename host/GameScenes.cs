/*
 * Builds the three mini-game scenes in code. Each builder creates a manager on a new root object
 * and fills the manager's fields with widgets, sounds and callbacks; the manager then runs the
 * game. Common builds the score and the setting panel that all three games have, and Timer builds
 * the time bar that Game01 and Game03 share. Game03's card is a prefab that Pair builds once
 * through Engine.BuildPrefab.
 */
using UnityEngine;
using static Ui;

/// <summary>The three mini-games, loaded beside Home by the game select's confirm.</summary>
public static class GameScenes
{
	/// <summary>The score, the in-game setting panel and its button, as each game has them.</summary>
	static ValueChanging Common(GameObject root, EventDelegate.Callback open, EventDelegate.Callback close,
		EventDelegate.Callback revision, EventDelegate.Callback quit, out GameObject settingObj)
	{
		// The score counter and the Setting button sit at the top of the game root; open is what
		// shows the panel.
		ValueChanging score = Counter("Score", root, -350, 850);
		Button("Setting", root, open, "設定", 400, 850);
		// settingObj is an out parameter, so a caller can pass a manager field directly, as in out
		// game.settingObj.
		settingObj = Obj("SettingPanel", root);
		Button("Close", settingObj, close, "繼續", 0, 100);
		Button("Revision", settingObj, revision, "五十音複習", 0, 0);
		Button("Quit", settingObj, quit, "離開遊戲", 0, -100);
		// The panel is built and wired first, then hidden, so the game starts without it showing.
		settingObj.SetActive(false);
		return score;
	}

	static TimeBar Timer(GameObject root)
	{
		TimeBar bar = Add<TimeBar>("TimeBar", root, 0, 750);
		// The progress bar sits on the TimeBar's own object and is handed to it through mBar.
		bar.mBar = bar.gameObject.AddComponent<UIProgressBar>();
		return bar;
	}

	public static void Game01()
	{
		// The manager's own object is the root, so every widget below ends up under the Game01
		// object.
		Game01Manager game = new GameObject("Game01").AddComponent<Game01Manager>();
		GameObject root = game.gameObject;
		game.scoreValue = Common(root, game.OpenSetting, game.CloseSetting, game.Revision, game.QuitThisScene, out game.settingObj);
		game.timeBar = Timer(root);
		game.questionLb = Label("Question", root, "", 0, 650);
		game.CorrectSX = Clip("Correct");
		game.WrongSX = Clip("Wrong");
		game.threeRow = new Transform[3];
		// Three rows sit at y 300, -50 and -400 (300 - r*350). Each row has holes at x -300, 0 and
		// 300, giving nine holes. Hole names repeat across rows, so a path has to include the row,
		// as in Game01/Row2/Hole3.
		for (int r = 0; r < 3; r++)
		{
			game.threeRow[r] = Obj("Row" + (r + 1), root, 0, 300 - r * 350).transform;
			for (int h = 0; h < 3; h++)
			{
				EachGopher gopher = Add<EachGopher>("Hole" + (h + 1), game.threeRow[r].gameObject, -300 + h * 300);
				GameObject go = gopher.gameObject;
				Clickable(go, gopher.ClickSelf);
				// Clickable has just added the BoxCollider, so GetComponent finds that collider.
				gopher.mCol = go.GetComponent<BoxCollider>();
				// Press and release show and hide the tips, separately from the click that
				// answers.
				UIEventTrigger trigger = go.AddComponent<UIEventTrigger>();
				EventDelegate.Add(trigger.onPress, gopher.PressShowTips);
				EventDelegate.Add(trigger.onRelease, gopher.ReleaseHideTips);
				gopher.mGopherObj = Obj("Gopher", go);
				gopher.mGopherSpt = gopher.mGopherObj.AddComponent<UISprite>();
				gopher.mGopherSpt.spriteName = "gopher";
				// The gopher rises from y -150 to 0 in 0.25 s. Tween leaves it disabled until the
				// game starts it.
				gopher.mTwnPos = Tween(gopher.mGopherObj, new Vector3(0, -150, 0), Vector3.zero, 0.25f);
				gopher.mAnsLb = Label("Answer", gopher.mGopherObj);
				gopher.mTipsLb = Label("Tip", gopher.mGopherObj, "", 0, 80);
				gopher.mTipsSpt = Sprite("TipKana", gopher.mGopherObj, "", 0, 120);
				gopher.mCorrectBGSpt = Sprite("CorrectBG", gopher.mGopherObj, "answer_bg", 0, -80);
				gopher.mCorrectLb = Label("Correct", gopher.mGopherObj, "", 0, -80);
				gopher.mWrongSpt = Sprite("Wrong", gopher.mGopherObj, "wrong", 60, 60);
				gopher.mCorrectSpt = Sprite("Right", gopher.mGopherObj, "correct", 60, 60);
				// The tip, the correct-answer text and both marks start hidden. CorrectBG and the
				// Answer label stay visible.
				foreach (Component hidden in new Component[] { gopher.mTipsLb, gopher.mTipsSpt, gopher.mCorrectLb, gopher.mWrongSpt, gopher.mCorrectSpt })
					hidden.gameObject.SetActive(false);
			}
		}
	}

	public static void Game02()
	{
		Game02Manager game = new GameObject("Game02").AddComponent<Game02Manager>();
		GameObject root = game.gameObject;
		game.scoreValue = Common(root, game.OpenSetting, game.CloseSetting, game.Revision, game.QuitThisScene, out game.settingObj);
		game.remainLb = Label("Remain", root, "", 0, 750);
		game.CorrectSX = Clip("Correct");
		game.WrongSX = Clip("Wrong");
		// The fish enters from x -800 to the centre. PostPos at x 800 is kept only on the manager;
		// the tween built here runs from PrePos to MidPos.
		game.PrePos = new Vector3(-800, 300, 0);
		game.MidPos = new Vector3(0, 300, 0);
		game.PostPos = new Vector3(800, 300, 0);
		GameObject fish = Sprite("Fish", root, "fish", -800, 300).gameObject;
		game.mTwnPos = Tween(fish, game.PrePos, game.MidPos, 0.5f);
		// FishFinishAction is called each time the fish tween finishes.
		EventDelegate.Add(game.mTwnPos.onFinished, game.FishFinishAction);
		// The question is a child of the fish, so it moves with it.
		game.questionLb = Label("Question", fish);
		game.ansTrans = Obj("Answers", root, 0, -300).transform;
		foreach (string letter in new[] { "A", "B", "C", "D" })
		{
			// The letter's place in "ABCD" sets its height: A 0, B -150, C -300, D -450.
			Each02Ans ans = Add<Each02Ans>(letter, game.ansTrans.gameObject, 0, -("ABCD".IndexOf(letter) * 150));
			Clickable(ans.gameObject, ans.ClickAns);
			ans.mCol = ans.GetComponent<BoxCollider>();
			ans.mAnsText = Label("Letter", ans.gameObject, "", -300);
			ans.mAnsLb = Label("Text", ans.gameObject);
			ans.mTipsBGSpt = Sprite("TipBG", ans.gameObject, "", 300);
			ans.mTips1Lb = Label("Tip1", ans.gameObject, "", 250);
			ans.mTipsLb = Label("Tip", ans.gameObject, "", 350);
			ans.mTipsSpt = Sprite("TipKana", ans.gameObject, "", 300, 50);
		}
	}

	public static void Game03()
	{
		Game03Manager game = new GameObject("Game03").AddComponent<Game03Manager>();
		GameObject root = game.gameObject;
		game.scoreValue = Common(root, game.OpenSetting, game.CloseSetting, game.Revision, game.QuitThisScene, out game.settingObj);
		game.timeBar = Timer(root);
		game.CorrectSX = Clip("Correct");
		game.WrongSX = Clip("Wrong");
		game.pairGrid = Add<UIGrid>("Grid", root, -375, 500);
		// With four 250-wide cells per line starting at x -375, the columns fall at -375, -125,
		// 125 and 375.
		game.pairGrid.maxPerLine = 4;
		game.pairGrid.cellWidth = 250;
		game.pairGrid.cellHeight = 250;
		// Pair is built once as a prefab, and the manager's pairPref holds it for copying.
		game.pairPref = Engine.BuildPrefab(Pair);
		// The chained assignment stores the same Ready button in both readyObj and ReadyObj.
		game.readyObj = game.ReadyObj = Button("Ready", root, game.GameStart, "準備好了！", 0, -700);
	}

	static GameObject Pair()
	{
		Each03Pair pair = new GameObject("Pair").AddComponent<Each03Pair>();
		GameObject go = pair.gameObject;
		Clickable(go, pair.ClickSelf);
		pair.mJapLb = Label("Jap", go);
		pair.mChiLb = Label("Chi", go);
		pair.mEngLb = Label("Eng", go, "", 0, -60);
		pair.correctObj = Sprite("Correct", go, "correct", 0, 80).gameObject;
		pair.coverObj = Sprite("Cover", go, "card_cover").gameObject;
		// Both ends of the cover tween start at zero.
		pair.coverTwnPos = Tween(pair.coverObj, Vector3.zero, Vector3.zero, 0.3f);
		GameObject hat = Sprite("Hat", go, "hat", 0, 100).gameObject;
		// The hat rises 30 units, from y 100 to 130, in 0.3 s.
		pair.hatTwnPos = Tween(hat, new Vector3(0, 100, 0), new Vector3(0, 130, 0), 0.3f);
		return go;
	}
}
