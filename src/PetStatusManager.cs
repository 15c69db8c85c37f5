/*
 * Shows a pet's mood bubble for ten seconds. ShowStatus places the bubble for the pet's life
 * stage, picks one of five dialog lines for the mood from thePetStatus or for a special status,
 * and starts the hide coroutine. ForceCloseStatus hides it at once. The GameObject's own active
 * state marks whether a bubble is showing, so a mood is chosen only when the bubble opens.
 */
using UnityEngine;
using System.Collections;
using System;

public class PetStatusManager : MonoBehaviour {
	public static PetStatusManager Share;
	public EachPet eachPet;
	
	private Data_Pet mPet;
	public UILabel statusLb;
	public UIWidget statusBoxWid;
	public GameObject hungryRemainObj;
	
	private LifeStagePosition mObjPos;
	private Coroutine mDelayHide;
	private int maxStatusDialogNum = 5;
	
	public void mAwake(){
		Share = this;
		gameObject.SetActive(false);
		hungryRemainObj.SetActive(false);
		
		mObjPos = gameObject.GetComponent<LifeStagePosition>();
	}
	
	public void ShowStatus(Data_Pet _pet, SpecialStatus _specialStatus = SpecialStatus.Normal){
		mPet = _pet;
		
		// An open bubble keeps its text and its timer; only the stored pet changes.
		if(gameObject.activeSelf){
			return;
		}
		
		gameObject.SetActive(true);
		
		transform.localPosition = mObjPos.GetLocalPosition(mPet.PET_LifeStage+1);
		hungryRemainObj.SetActive(true);
		// Gives an index from 0 to 4, one of maxStatusDialogNum lines.
		int dialogNum = UnityEngine.Random.Range(0,500)% maxStatusDialogNum;
		if(_specialStatus == SpecialStatus.Normal){
			statusLb.text = StatusString(thePetStatus(mPet), dialogNum);
		}else{
			statusLb.text = SpecialStatusString(_specialStatus, dialogNum);
		}
		
		statusBoxWid.UpdateAnchors();
		 
		if(mDelayHide != null){
			StopCoroutine(mDelayHide);
		}
		mDelayHide = StartCoroutine(DelayHideStatus());
	}
	
	IEnumerator DelayHideStatus(){
		yield return new WaitForSeconds(10);
		
		gameObject.SetActive(false);
		hungryRemainObj.SetActive(false);
	}
	
	public void ForceCloseStatus(){
		if(mDelayHide != null){
			StopCoroutine(mDelayHide);
		}
		
		gameObject.SetActive(false);
		hungryRemainObj.SetActive(false);
	}
	
	
	public static string StatusString(PetStatus _status, int _dialogNum){
		// Moods map to dialog rows 0 to 6, and isEnglish picks the language within each row.
		int statusNum = 0;
		if(_status == PetStatus.Normal){
			statusNum = 0;
		}else if(_status == PetStatus.Happy){
			statusNum = 1;
		}else if(_status == PetStatus.Satisfied){
			statusNum = 2;
		}else if(_status == PetStatus.Sad){
			statusNum = 3;	
		}else if(_status == PetStatus.Hungry){
			statusNum = 4;	
		}else if(_status == PetStatus.Sleepy){
			statusNum = 5;	
		}else if(_status == PetStatus.Angry){
			statusNum = 6;	
		}
		
		if(GameDataTable.isEnglish)
			return GameDataTable.Share.StatusDialog[statusNum].ENG_Dialog[_dialogNum];
		else
			return GameDataTable.Share.StatusDialog[statusNum].CHI_Dialog[_dialogNum];
	}
	
	public static string SpecialStatusString(SpecialStatus _status, int _dialogNum){
		// PostAngry uses row 7; any other special status gets "...".
		if(_status == SpecialStatus.PostAngry){
			if(GameDataTable.isEnglish)
				return GameDataTable.Share.StatusDialog[7].ENG_Dialog[_dialogNum];
			else
				return GameDataTable.Share.StatusDialog[7].CHI_Dialog[_dialogNum];
		}
		
		return "...";
	}
	
	public static PetStatus thePetStatus(Data_Pet _pet){
		// Checks run in order, so anger outranks hunger and hunger outranks sleepiness.
		if(_pet.PET_isAngrying){
			return PetStatus.Angry;
		}
		
		if(DateTime.Now >= _pet.PET_LastFeedTime.AddHours(GameDataTable.HungryHour)){
			return PetStatus.Hungry;
		}
		
		// From 15 minutes to 2 hours after a feed the pet is sleepy whatever its energy, for
		// example 30 minutes after feeding.
		if(DateTime.Now >= _pet.PET_LastFeedTime.AddMinutes(15) && DateTime.Now < _pet.PET_LastFeedTime.AddHours(2)){
			return PetStatus.Sleepy;
		}
		
		double remainHours = (_pet.PET_NoEnergy - DateTime.Now).TotalHours;
		// After that, remaining energy hours decide the mood: 10 hours left gives Happy, 3 gives
		// Sad, and a past deadline, being negative, also gives Sad.
		if(remainHours > 12){
			return PetStatus.Satisfied;
		}else if(remainHours > 8){
			return PetStatus.Happy;
		}else if(remainHours > 4){
			return PetStatus.Normal;
		}
		
		return PetStatus.Sad;
	}
}
