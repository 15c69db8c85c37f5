/*
 * Fills the full illustration panel for one pet. Seven grid cells each get the pet ID, the life
 * stage and their position 1 to 7, and the title joins the pet's shop SptWord twice with a suffix
 * chosen by IPET_Type.
 */
using UnityEngine;

public class FullIllustrationManager : MonoBehaviour {
	public static FullIllustrationManager Share;
	
	public UIScrollView mScroll;
	public UIGrid scrollGrid;
	public UILabel mNameLb;
	
	private int mPetID;
	private int mLifeStage;

#region Open Close Assign
	public void mAwake(){
		Share = this;
	}
	
	public  void OpenPanelAndAssign(int _petID, int _lifeStage){
		mPetID = _petID;
		mLifeStage = _lifeStage;
		gameObject.SetActive(true);
		
		AssignStart();
	}
	
	public void ClosePanel(){
		gameObject.SetActive(false);
	}
	
	public void AssignStart(){
		// The grid needs at least seven children, each carrying EachFullIllustration.
		for(int i=0; i < 7;i++){
			scrollGrid.transform.GetChild(i).GetComponent<EachFullIllustration>().AssignStart(mPetID, mLifeStage, i+1);
		}
		
		Info_Pet theInfo = GameDataTable.Share.GetPetInfo(mPetID);
		Data_ShopItem theShopInfo = GameDataTable.Share.GetShopItem(mPetID.ToString()); 

		
		if(theInfo.IPET_Type == 1){
			mNameLb.text = theShopInfo.SHP_SptWord + theShopInfo.SHP_SptWord  +"小白兔";
		}else if(theInfo.IPET_Type == 2){
			mNameLb.text = theShopInfo.SHP_SptWord + theShopInfo.SHP_SptWord  +"小企鵝";
		}else if(theInfo.IPET_Type == 3){
			mNameLb.text = theShopInfo.SHP_SptWord + theShopInfo.SHP_SptWord  +"小極熊";
		}else{
			mNameLb.text = string.Empty;
		}
		
		// Reset after filling, so the scroll view starts at its first cell.
		mScroll.ResetPosition();
	}
#endregion
}
