/*
 * Builds the VELNOLOR scene in code. One root object gets the script manager plus its data saving,
 * data transfer and cache components, and a Common object holds the popup, end-game and revision
 * panels. Each panel's labels, buttons and child objects go into its fields, and the finished
 * panel goes into the manager.
 */
using System.Linq;
using UnityEngine;
using static Ui;

/// <summary>The VELNOLOR scene, loaded beside Home: saving, data transfer, popup, end panel, revision.</summary>
public static class VelnolorScene
{
	public static void Build()
	{
		GameObject root = new GameObject("VELNOLOR");
		VELNOLOR_ScriptManager sm = root.AddComponent<VELNOLOR_ScriptManager>();
		sm._VELNOLOR_DataSaving = root.AddComponent<VELNOLOR_DataSaving>();
		sm._VELNOLOR_DataTransfer = root.AddComponent<VELNOLOR_DataTransfer>();
		sm._VELNOLOR_Cache = root.AddComponent<VELNOLOR_Cache>();

		GameObject ui = Obj("Common");
		VELNOLOR_PopUpPanel popup = Add<VELNOLOR_PopUpPanel>("PopUp", ui);
		popup.mTitleLb = Label("Title", popup.gameObject, "", 0, 150);
		popup.mContentLb = Label("Content", popup.gameObject);
		// Yes/No and OK sit under separate parents at the same height, and Yes and OK share
		// ClickYesOrOK.
		popup.yesNoObj = Obj("YesNo", popup.gameObject, 0, -150);
		Button("Yes", popup.yesNoObj, popup.ClickYesOrOK, "是", -150);
		Button("No", popup.yesNoObj, popup.ClickNo, "否", 150);
		popup.okObj = Obj("OK", popup.gameObject, 0, -150);
		Button("OK", popup.okObj, popup.ClickYesOrOK, "確定");
		sm._VELNOLOR_PopUpPanel = popup;

		VELNOLOR_EndGameManager end = Add<VELNOLOR_EndGameManager>("EndGame", ui);
		Label("Title", end.gameObject, "遊戲結束", 0, 300);
		end.mScore = Label("Score", end.gameObject, "", 0, 100);
		end.mBestScore = Label("Best", end.gameObject, "", 0, 0);
		end.doubleCoinObj = Sprite("DoubleCoin", end.gameObject, "doubleCoin", 200, 100).gameObject;
		Label("Hint", end.gameObject, "按任意鍵返回", 0, -300);
		end.BackFX = Clip("BackFX");
		sm._VELNOLOR_EndGameManager = end;

		VELNOLOR_RevisionPanel revision = Add<VELNOLOR_RevisionPanel>("Revision", ui);
		Label("Title", revision.gameObject, "五十音複習", 0, 700);
		// One chart line per distinct Row, in first-seen order; for example, JAP_H あ, JAP_K ア and
		// ENG a give あア(a).
		var rows = GameDataTable.Share.WordData.GroupBy(w => w.Row).Select(g => string.Join(" ", g.Select(w => w.JAP_H + w.JAP_K + "(" + w.ENG + ")")));
		Label("Chart", revision.gameObject, string.Join("\n", rows));
		Button("Close", revision.gameObject, revision.ClosePanel, "關閉", 400, 850);
		sm._VELNOLOR_RevisionPanel = revision;
	}
}
