/*
 * Runs the home panel, which shows one owned pet at a time through EachPet. currentPetIndex is a
 * 1-based index into PLY_OwnedPetID. OpenPanel restores the last viewed pet from PlayerPrefs,
 * AssignPetInfo loads it and saves its ID back, and the arrow handlers step the index and hide the
 * arrows at either end.
 */
using UnityEngine;

public class HomeManager : MonoBehaviour {
	public static HomeManager Share;
	
	public EachPet eachPet;
	public UILabel OwnPetAmountLb;
	
	public GameObject rightBtnObj;
	public GameObject leftBtnObj;
	
	private int currentPetIndex;

#region Open Close Assign
	public void mAwake(){
		Share = this;
	}
	
	public void OpenPanel(){
		ScriptManager.Share.CloseAllPanel();
		
		gameObject.SetActive(true);
		PlayerInfo.Share.gameObject.SetActive(true);
		ScriptManager.Share.BottomPanelObj.SetActive(true);
		PlayerInfo.Share.SetUpInfoValue(null);			// open all info like coin when entering this panel first time
		
		currentPetIndex = 1;
		// If the saved ID is not among the owned pets, the first pet is shown; if it appears more
		// than once, the last match wins.
		int _petID = PlayerPrefs.GetInt(DataPathCenter.prefer_LastPetID, 0);
		for(int i=0; i < PlayerInfo.Share.plyInfo.PLY_OwnedPetID.Length; i++){
			if(PlayerInfo.Share.plyInfo.PLY_OwnedPetID[i] == _petID){
				currentPetIndex = i+1;
			}
		}
		
		AssignPetInfo();
	}
	
	public void AssignPetInfo(){
		Data_Pet temp = PlayerInfo.Share.GetPet(PlayerInfo.Share.plyInfo.PLY_OwnedPetID[currentPetIndex-1]);
		eachPet.AssignStart(temp);
		PlayerPrefs.SetInt(DataPathCenter.prefer_LastPetID, temp.PET_ID);
		OwnPetAmountLb.text = currentPetIndex + "/" + PlayerInfo.Share.plyPetInfo.Count;
		
		CheckLeftRightBtnActive();
	}
	
	public void AfterAddPetReassign(){
		AssignPetInfo();
	}
#endregion
	
	private void CheckLeftRightBtnActive(){
		if(currentPetIndex <= 1){
			leftBtnObj.SetActive(false);
		}else{
			leftBtnObj.SetActive(true);
		}
		
		if(currentPetIndex >= PlayerInfo.Share.plyPetInfo.Count){
			rightBtnObj.SetActive(false);
		}else{
			rightBtnObj.SetActive(true);
		}
	}

	public void ClickLeftNextPet(){
		currentPetIndex--;
		OwnPetAmountLb.text = currentPetIndex + "/" + PlayerInfo.Share.plyPetInfo.Count;
		
		AssignPetInfo();
		// Hides any question or status left open by the previous pet.
		eachPet.HideQuesAnsStatus();
	}
	
	public void ClickRightNextPet(){
		currentPetIndex++;
		OwnPetAmountLb.text = currentPetIndex + "/" + PlayerInfo.Share.plyPetInfo.Count;
		
		AssignPetInfo();
		eachPet.HideQuesAnsStatus();
	}
}
