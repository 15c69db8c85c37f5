/*
 * Holds one covered card in a pair-matching game, showing either the Japanese side or the meaning
 * side of a word or vocab entry. Game03Manager calls AssignStart and then GameStart on each card.
 * The static lastEachPair holds the first opened card, and the second click compares the two
 * cards, then either scores both or re-covers them. The game ends when TotalAnsweredCount reaches
 * TotalPairCount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Each03Pair : MonoBehaviour { 
	
	public static int TotalPairCount = 0;
	
	public static int TotalAnsweredCount;

	public static Each03Pair lastEachPair;

	public UILabel mJapLb;
	public UILabel mEngLb;
	public UILabel mChiLb;

	public GameObject correctObj;
	public GameObject coverObj;

	public TweenPosition coverTwnPos;
	public TweenPosition hatTwnPos;

	public dVocab mVocab;
	public dWord mWord;

	private bool isJap;

	private bool canClick;

	private bool mIsVocab;

	private string pathBegin = "Sounds/pronounce/";
	private string wordPath = "word/";

	Vector3 openCoverPosAddOn = new Vector3 (0, 162f, 0);

	private bool tempCorrect;

	public void AssignStart(dWord _word, bool _isJap){
		mIsVocab = false;
		mWord = _word;

		isJap = _isJap;

		// The open position is taken from where the cover sits now, plus 162 units up, so this
		// must run while the cover is closed.
		coverTwnPos.from = coverObj.transform.localPosition;
		coverTwnPos.to = coverObj.transform.localPosition + openCoverPosAddOn;

		mJapLb.text = Game03Manager.Share.mIsHira ? mWord.JAP_H : mWord.JAP_K;
		mEngLb.text = mWord.ENG;
		mChiLb.text = Game03Manager.Share.mIsHira ? mWord.CHI_H : mWord.CHI_K;

		canClick = false;

		mJapLb.gameObject.SetActive (isJap);
		mChiLb.gameObject.SetActive (!isJap);
		mEngLb.gameObject.SetActive (false);

		correctObj.SetActive (false);
		coverObj.SetActive (false);
	}

	public void AssignStart(dVocab _vocab, bool _isJap){
		mIsVocab = true;
		mVocab = _vocab;

		isJap = _isJap;


		coverTwnPos.from = coverObj.transform.localPosition;
		coverTwnPos.to = coverObj.transform.localPosition + openCoverPosAddOn;

		mJapLb.text = mVocab.JAP;
		mEngLb.text = mVocab.ENG;
		mChiLb.text = GameDataTable.isEnglish ? mVocab.Meaning_ENG : mVocab.Meaning_CHI;

		canClick = false;

		mJapLb.gameObject.SetActive (isJap);
		mChiLb.gameObject.SetActive (!isJap);
		mEngLb.gameObject.SetActive (false);

		correctObj.SetActive (false);
		coverObj.SetActive (false);
	}
	
	public void GameStart(){
		canClick = true;

		coverObj.SetActive (true);
	}

	public void ClickSelf(){
		if (!canClick)
			return;

		// Cleared so the card can't be clicked twice. Only a miss sets it again, so matched cards
		// stay locked.
		canClick = false;

		coverTwnPos.PlayForward ();

		if (lastEachPair == null) {
			lastEachPair = this;
		} else {
			BeingPairUp ();
		}

		if(mIsVocab)
			AudioManager.share.playSoundOneShot (pathBegin + mVocab.TypeNum + "/" + mVocab.ENG);
		else
			AudioManager.share.playSoundOneShot (pathBegin + wordPath + mWord.ENG);
	}
	
	public void BeingPairUp(){
		if (mIsVocab) {
			if ((lastEachPair.mVocab == this.mVocab))
				tempCorrect = true;
			else
				tempCorrect = false;
		} else {
			// A match means both cards hold the same entry, because each entry is dealt once as a
			// Japanese card and once as a meaning card.
			if ((lastEachPair.mWord == this.mWord))
				tempCorrect = true;
			else
				tempCorrect = false;

		}

		if (tempCorrect) {
			Game03Manager.Share.PlayCorrectSX ();

			AnsweringCorrectly ();
			lastEachPair.AnsweringCorrectly ();

			// The reward scales with the time bar: at a bar value of 0.5, a match adds 5000.
			Game03Manager.Share.Scoring ((int)(10000 * Game03Manager.Share.timeBar.mBar.value));

			TotalAnsweredCount += 1;

			if (TotalPairCount == TotalAnsweredCount) {

			    	Game03Manager.Share.GameEnd();
			}
		} else {
			// A miss costs 500 × (2 − bar value), so a bar of 0.5 costs 750 and a bar of 1 costs
			// 500.
			Game03Manager.Share.PlayWrongSX ();

			StartCoroutine (lastEachPair.DelayHideAnswer ());
			StartCoroutine (DelayHideAnswer ());

			//minus score
			Game03Manager.Share.Scoring (-(int)(500* (2f - Game03Manager.Share.timeBar.mBar.value)));
		}

		// Cleared after either outcome, so the next click starts a new pair.
		lastEachPair = null;
	}

	public IEnumerator DelayHideAnswer(){
		yield return new WaitForSeconds (1f);

		canClick = true;

		coverTwnPos.PlayReverse ();

		hatTwnPos.PlayForward ();

		// After a miss, meaning-side cards also show the English label.
		if(!isJap)mEngLb.gameObject.SetActive (true);
	}

	public void AnsweringCorrectly(){
		coverObj.SetActive (false);
		correctObj.SetActive (true);

		mEngLb.gameObject.SetActive (true);
	}

}
