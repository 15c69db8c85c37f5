/*
 * Shows one pet and life stage in the illustration grid with its status-1 texture. It is blacked
 * out and marked disabled unless the player owns that type, and a click opens the full view.
 */
using UnityEngine;

public class EachIllustrator : MonoBehaviour {
	public UITexture petTxt;
	public GameObject disableObj;

	bool isOwned;
	int mPetID;
	int mLifeStage;

	public void AssignStart(int _petID,int _lifeStage){
		mPetID = _petID;
		mLifeStage = _lifeStage;
		petTxt.mainTexture = VELNOLOR_Cache.Share.GetPetTexture (mPetID, mLifeStage, 1);

		if(!PlayerInfo.Share.isIllustratorType(mPetID,mLifeStage)){
			disableObj.SetActive(true);
			petTxt.color = new Color32(0,0,0,255);
		}else{
			disableObj.SetActive(false);
			petTxt.color = Color.white;
		}
	}

	public void ClickSelf(){
		FullIllustrationManager.Share.OpenPanelAndAssign (mPetID, mLifeStage);
	}
}
