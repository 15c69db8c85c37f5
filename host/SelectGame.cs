/*
 * Builds Home's game select panel and stores its parts in SelectGameManager fields. The panel has
 * kana and vocabulary tabs, column and row picks taken from GameDataTable, four vocabulary
 * category tabs, the random button, the three game buttons, and a level panel whose confirm calls
 * ConfirmInGame. Pick lays each word pick out by how many picks its parent already holds.
 */
using UnityEngine;
using static Ui;

/// <summary>Home's game select panel: word and vocabulary tabs, the picks, the level panel.</summary>
public static class SelectGame
{
	public static SelectGameManager Build(GameObject ui)
	{
		SelectGameManager select = Add<SelectGameManager>("SelectGame", ui);
		GameObject go = select.gameObject;
		Button("WordTab", go, select.ClickWordTap, "假名", -200, 650);
		Button("VocabTab", go, select.ClickVocabTap, "單字", 200, 650);

		select.wordObj = Obj("Word", go);
		select.hiraBGSpt = Sprite("Hira", select.wordObj, "tap_hira", -200, 500);
		Clickable(select.hiraBGSpt.gameObject, select.SelectHira);
		select.kataBGSpt = Sprite("Kata", select.wordObj, "tap_kata", 200, 500);
		Clickable(select.kataBGSpt.gameObject, select.SelectKata);
		select.wordBGObj = Sprite("WordBG", select.wordObj, "word_bg").gameObject;
		select.ColumnTrans = Obj("Columns", select.wordObj, -400, 350).transform;
		select.RowTrans = Obj("Rows", select.wordObj, -450, 150).transform;
		// Column picks are 200 apart and row picks 100 apart, each starting at its parent's
		// origin.
		foreach (string column in GameDataTable.Share.ColumnWord) Pick(column, select.ColumnTrans, 200);
		foreach (string row in GameDataTable.Share.RowWord) Pick(row, select.RowTrans, 100);

		select.vocabObj = Obj("Vocab", go);
		select.VocabTrans = Obj("Tabs", select.vocabObj, -300, 350).transform;
		EventDelegate.Callback[] picks = { select.SelectVocab_Animal, select.SelectVocab_Color, select.SelectVocab_Weather, select.SelectVocab_Body };
		string[] names = { "Animal", "Color", "Weather", "Body" };
		for (int i = 0; i < 4; i++)
		{
			UISprite tab = Sprite(names[i], select.VocabTrans.gameObject, "tap_red", i * 200);
			// The four category tabs take their labels from vocab type codes 30 to 33, in the same
			// order as the callbacks and names.
			Label("Label", tab.gameObject, GameDataTable.GetVocabTypeString(30 + i));
			Clickable(tab.gameObject, picks[i]);
		}

		Button("Random", go, select.GenRandomQuestion, "隨機", 0, -100);
		Button("Game1", go, select.InGame01, "打地鼠", -300, -300);
		Button("Game2", go, select.InGame02, "釣魚", 0, -300);
		Button("Game3", go, select.InGame03, "配對", 300, -300);
		select.levelSelectPanelObj = Obj("Level", go, 0, -500);
		select.doubleCoinSpt = Sprite("DoubleCoin", select.levelSelectPanelObj, "doubleCoin", -150);
		select.doubleTimeSpt = Sprite("DoubleTime", select.levelSelectPanelObj, "doubleTime", 150);
		Button("Confirm", select.levelSelectPanelObj, select.ConfirmInGame, "開始遊戲", 0, -100);
		// There are two objects named Close. This one is under Level and the next is on the panel
		// itself, so their paths differ: SelectGame/Level/Close and SelectGame/Close.
		Button("Close", select.levelSelectPanelObj, select.CloseLevelSelectPanel, "關閉", 300, 100);
		Button("Close", go, select.ClosePanel, "關閉", 400, 750);
		return select;
	}

	static void Pick(string word, Transform parent, float step)
	{
		// The x position comes from the child count before this pick is added. For example, the
		// third pick under Columns gets 2*200 = 400. An empty word is given a fixed name instead
		// of an empty one.
		EachWordForLevelSelect pick = Add<EachWordForLevelSelect>(word == "" ? "首" : word, parent.gameObject, parent.childCount * step);
		// The label is added on the pick's own object, and its text is not set here.
		pick.mLb = pick.gameObject.AddComponent<UILabel>();
		pick.mLb.color = new Color32(214, 112, 157, 255);
		Clickable(pick.gameObject, pick.Select);
	}
}
