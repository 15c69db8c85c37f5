/*
 * Drives one answer button of a pet's feeding quiz. AssignStart fills the button from EachPet's
 * answer list at an index, showing the word, its hint and the player's item count. ClickAns checks
 * that count, reports the pick to EachPet and plays the pronunciation. AssignAngry instead turns
 * buttons 1 and 3 into ん buttons and hides the others.
 */
using UnityEngine;

public class EachAnsBtn : MonoBehaviour {
	int mIndex;
	public UILabel ansLb;
	public UILabel itemAmountLb;
	public GameObject WrongAnsObj;
	public UILabel tipsLb;

	
	/// <summary>
	/// The player's item for the shown answer; its count gates ClickAns.
	/// </summary>
	Data_Item tempItem;
	dWord mWord;
	dVocab mVocab;
	bool isAngry = false;
	bool isVocab = false;

	string pathBegin = "Sounds/pronounce/";
	string wordPath = "word/";

	public void AssignStart(int _index, bool _isVocab){
		gameObject.SetActive (true);
		mIndex = _index;
		isVocab = _isVocab;
		isAngry = false;

		if(isVocab){
			ansLb.text = EachPet.Share.allAnsData [mIndex].Answer;
			mVocab = Vocab.GetVocab (EachPet.Share.allAnsData [mIndex].Answer);
			tipsLb.text = GameDataTable.isEnglish ? mVocab.Meaning_ENG : mVocab.Meaning_CHI;
		}else{
			ansLb.text = EachPet.Share.allAnsData [mIndex].Answer;
			mWord = Word.GetWord (ansLb.text);
			tipsLb.text = mWord.ENG;
		}

		// A positive Status on the stored answer keeps the wrong-answer mark shown.
		WrongAnsObj.SetActive (EachPet.Share.allAnsData [mIndex].Status > 0);
		tempItem = PlayerInfo.Share.GetItem (EachPet.Share.allAnsData [mIndex].Answer);
		itemAmountLb.text = tempItem.ITM_Count.ToString ();
	}

	public void ClickAns(){
		// Without at least one matching item a popup appears and nothing reaches the pet.
		if(tempItem.ITM_Count < 1){
			VELNOLOR_PopUpPanel.Share.XCustomOK("無法餵食","[" + tempItem.ITM_Word + "]道具不足",null);
			return;
		}

		if(isAngry){
			EachPet.Share.ReceiveClickAnswer_Angry(tempItem.ITM_Word);
			AudioManager.share.playSoundOneShot(pathBegin + wordPath + "n", 1f, 1f, 0.01f, false);
		}else{
			// A false result marks this button wrong and reruns AssignStart to refresh its labels
			// and count; the sound below still plays.
			if(!EachPet.Share.ReceiveClickAnswer(mIndex)){
				WrongAnsObj.SetActive(true);
				AssignStart(mIndex,isVocab);
			}
			if(isVocab){
				// Vocabulary sounds sit in a folder per type number and are named by the ENG
				// value.
				AudioManager.share.playSoundOneShot(pathBegin + mVocab.TypeNum + "/" + mVocab.ENG, 1f, 1f, 0.01f, false);
			}else{
				AudioManager.share.playSoundOneShot(pathBegin + wordPath + mWord.ENG, 1f, 1f, 0.01f, false);
			}
		}

	}

	public void AssignAngry(int _index){
		mIndex = _index;
		// Only indexes 1 and 3 stay visible in angry mode: 1 shows the hiragana ん, 3 the katakana
		// ん.
		if(mIndex == 1 || mIndex == 3){
			isAngry = true;
			dWord tempWord = Word.GetWord ("ん");
			if(mIndex == 1){
				ansLb.text = tempWord.JAP_H;
				tempItem = PlayerInfo.Share.GetItem (tempWord.JAP_H);
			}else if(mIndex == 3){
				ansLb.text = tempWord.JAP_K;
				tempItem = PlayerInfo.Share.GetItem (tempWord.JAP_K);
			}
			tipsLb.text = tempWord.ENG;

			
			WrongAnsObj.SetActive (false);
			itemAmountLb.text = tempItem.ITM_Count.ToString ();
		}else{
			gameObject.SetActive(false);
		}
	}
}
