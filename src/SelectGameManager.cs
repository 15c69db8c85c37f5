/*
 * Drives the game-selection screen. It lays out the column and row word buttons from
 * GameDataTable, switches between a single-word mode and a vocabulary mode, and keeps the current
 * choice in mQuestion, mIsHira and mIsVocab. Each mode switch rolls a random question, so the
 * screen opens on a choice already made. The InGame methods remember which game was picked and
 * show level select with boost icons dimmed when none are owned. ConfirmInGame copies the choice
 * into VELNOLOR_DataTransfer, spends any boosts and additively loads the game scene.
 */
using UnityEngine;

public class SelectGameManager : MonoBehaviour {

	public static SelectGameManager Share;

	public GameObject levelSelectPanelObj;
	public Transform ColumnTrans;
	public Transform RowTrans;
	public Transform VocabTrans;
	public GameObject wordBGObj;
	public UISprite hiraBGSpt;
	public UISprite kataBGSpt;
	public GameObject wordObj;
	public GameObject vocabObj;
	public UISprite doubleCoinSpt;
	public UISprite doubleTimeSpt;

	private EachWordForLevelSelect [] columnEachWord;
	private EachWordForLevelSelect [] rowEachWord;
	private int mGameNum;

	[Header("For Game Data Transfer")]
	public string mQuestion;
	private bool mIsHira;
	private bool mIsVocab;

	public void mAwake () {
		Share = this;
	}

	public void mStart () {
		levelSelectPanelObj.SetActive(false);
		// Children of ColumnTrans and RowTrans are paired by index with ColumnWord and RowWord, so
		// those arrays need at least as many entries as there are children.
		columnEachWord = new EachWordForLevelSelect[ColumnTrans.childCount];
		rowEachWord = new EachWordForLevelSelect[RowTrans.childCount];
		for (int i=0;i<ColumnTrans.childCount;i++) {
			columnEachWord[i] = ColumnTrans.GetChild(i).GetComponent<EachWordForLevelSelect>();
			columnEachWord[i].AssignStart(GameDataTable.Share.ColumnWord[i]);
		}
		for (int i=0;i<RowTrans.childCount;i++) {
			rowEachWord[i] = RowTrans.GetChild(i).GetComponent<EachWordForLevelSelect>();
			rowEachWord[i].AssignStart(GameDataTable.Share.RowWord[i]);
		}

		mIsHira = true;
		hiraBGSpt.alpha = 1f;
		kataBGSpt.alpha = 0.2f;

		// The first column word is the default question and gets the highlight before any random
		// pick.
		mQuestion = columnEachWord[0].mLb.text; //a
		EachWordForLevelSelect.lastLb = columnEachWord[0].mLb;
		columnEachWord[0].mLb.color = Color.white;
		wordBGObj.transform.position = columnEachWord[0].transform.position;

		// ClickWordTap returns at once unless mIsVocab is true, so setting it first forces the
		// switch into word mode and a first random question.
		mIsVocab = true;
		ClickWordTap();
	}

	public void OpenPanel () {
		gameObject.SetActive(true);
	}

	public void ClosePanel () {
		gameObject.SetActive(false);
	}

	public void OpenLevelSelectPanel () {
		levelSelectPanelObj.SetActive(true);
	}

	public void CloseLevelSelectPanel () {
		levelSelectPanelObj.SetActive(false);
	}

	public void ClickWordTap () {
		if (!mIsVocab)
			return;
		mIsVocab = false;
		wordObj.SetActive(true);
		vocabObj.SetActive(false);
		GenRandomQuestion();
	}

	public void ClickVocabTap () {
		if (mIsVocab)
			return;
		mIsVocab = true;
		wordObj.SetActive(false);
		vocabObj.SetActive(true);
		GenRandomQuestion();
	}

	public void SelectHira () {
		hiraBGSpt.alpha = 1f;
		kataBGSpt.alpha = 0.2f;
		mIsHira = true;
	}

	public void SelectKata () {
		hiraBGSpt.alpha = 0.2f;
		kataBGSpt.alpha = 1f;
		mIsHira = false;
	}

	public void SelectVocab_Animal () {
		selectingVocab(0);
		mQuestion = "301";
	}

	public void SelectVocab_Color () {
		selectingVocab(1);
		mQuestion = "311";
	}

	public void SelectVocab_Weather () {
		selectingVocab(2);
		mQuestion = "321";
	}

	public void SelectVocab_Body () {
		selectingVocab(3);
		mQuestion = "331";
	}

	/// <summary>
	/// The child index matches the SelectVocab methods, 0 for animal through 3 for body. The chosen
	/// tab gets tap_blue and one label colour, and every other tab gets tap_red and the other
	/// colour.
	/// </summary>
	private void selectingVocab(int _index) {
		for (int i=0;i<VocabTrans.childCount;i++) {
			if (i == _index) {
				VocabTrans.GetChild(i).GetComponent<UISprite>().spriteName = "tap_blue";
				VocabTrans.GetChild(i).GetComponentInChildren<UILabel>().color = new Color32(241,65,116,255);
			}
			else {
				VocabTrans.GetChild(i).GetComponent<UISprite>().spriteName = "tap_red";
				VocabTrans.GetChild(i).GetComponentInChildren<UILabel>().color = new Color32(53,119,231,255);
			}
		}
	}

	public void GenRandomQuestion () {
		int randomNum;
		if (mIsVocab) {
			// Random.Range with int bounds excludes the maximum, so this gives 0..9999, and % 4
			// lands on each of the four topics 2500 times out of 10000.
			randomNum = UnityEngine.Random.Range(0, 10000) % 4;
			if (randomNum == 0)
				SelectVocab_Animal();
			else if (randomNum == 1)
				SelectVocab_Color();
			else if (randomNum == 2)
				SelectVocab_Weather();
			else if (randomNum == 3)
				SelectVocab_Body();
		}
		else {
			randomNum = UnityEngine.Random.Range(0, 10000) % 2;
			if (randomNum == 0)
				SelectHira();
			else if (randomNum == 1)
				SelectKata();
			
			// A second coin flip decides whether the question comes from the column words or the
			// row words, and then a random index within that array is selected.
			randomNum = UnityEngine.Random.Range(0, 10000) % 2;
			if (randomNum == 0) {
				randomNum = UnityEngine.Random.Range(0, 10000) % columnEachWord.Length;
				columnEachWord[randomNum].Select();
			}
			else if (randomNum == 1) {
				randomNum = UnityEngine.Random.Range(0, 10000) % rowEachWord.Length;
				rowEachWord[randomNum].Select();
			}
		}
	}

	public void InGame01 () {
		mGameNum = 1;
		levelSelectPanelObj.SetActive(true);
		// Alpha 1 shows a boost that will be spent; 0.15 dims it when the player has none.
		doubleCoinSpt.alpha = VELNOLOR_DataSaving.Share.Get_DoubleCoinItem() > 0 ? 1f : 0.15f;
		doubleTimeSpt.alpha = VELNOLOR_DataSaving.Share.Get_DoubleTimeItem() > 0 ? 1f : 0.15f;
	}

	public void InGame02 () {
		mGameNum = 2;
		levelSelectPanelObj.SetActive(true);
		doubleCoinSpt.alpha = VELNOLOR_DataSaving.Share.Get_DoubleCoinItem() > 0 ? 1f : 0.15f;
		// Game 2 always shows double time dimmed because ConfirmInGame never spends it for that
		// game.
		doubleTimeSpt.alpha = 0.15f;
	}

	public void InGame03 () {
		mGameNum = 3;
		levelSelectPanelObj.SetActive(true);
		doubleCoinSpt.alpha = VELNOLOR_DataSaving.Share.Get_DoubleCoinItem() > 0 ? 1f : 0.15f;
		doubleTimeSpt.alpha = VELNOLOR_DataSaving.Share.Get_DoubleTimeItem() > 0 ? 1f : 0.15f;
	}

	public void ConfirmInGame () {
		VELNOLOR_DataTransfer.Share.mIsHira = mIsHira;
		VELNOLOR_DataTransfer.Share.mQuestion = mQuestion;
		VELNOLOR_DataTransfer.Share.mIsVocab = mIsVocab;
		// Both flags are reset first so boosts from an earlier start are not carried into this
		// one.
		VELNOLOR_DataTransfer.Share.isDoubleCoin = VELNOLOR_DataTransfer.Share.isDoubleTime = false;

		if (VELNOLOR_DataSaving.Share.Get_DoubleCoinItem()>0) {
			VELNOLOR_DataSaving.Share.UseOne_DoubleCoinItem();
			VELNOLOR_DataTransfer.Share.isDoubleCoin = true;
		}
		if (mGameNum != 2) {
			if (VELNOLOR_DataSaving.Share.Get_DoubleTimeItem()>0) {
				VELNOLOR_DataSaving.Share.UseOne_DoubleTimeItem();
				VELNOLOR_DataTransfer.Share.isDoubleTime = true;
			}
		}
		// Icons are refreshed after spending so they show what remains.
		doubleCoinSpt.alpha = VELNOLOR_DataSaving.Share.Get_DoubleCoinItem() > 0 ? 1f : 0.15f;
		doubleTimeSpt.alpha = VELNOLOR_DataSaving.Share.Get_DoubleTimeItem() > 0 ? 1f : 0.15f;

		if (BGMManager.Share) BGMManager.Share.ChangeGameBGM();

		// The D02 format pads to two digits, so mGameNum 3 loads the scene named Game03,
		// additively and asynchronously.
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Game"+mGameNum.ToString("D02"), UnityEngine.SceneManagement.LoadSceneMode.Additive);
	}

}
