/*
 * Shows one shop entry and buys it. AssignStart picks the pet, food or item view from SHP_ItemType
 * and greys out pets already owned. ClickSelf and OwnedClickSelf ask for confirmation in a yes/no
 * popup whose callback runs AddItem. AddItem checks money, grants the goods, deducts the price and
 * then redraws the home pet view through EachPet and HomeManager.
 */
using UnityEngine;

public class EachShopItem : MonoBehaviour {
	public UILabel mNameLb;
	public UILabel mTypeNameLb;
	public UILabel mPriceLb;
	public UITexture mItemTxt;
	public GameObject mDisableObj;
	
	public GameObject mFoodObj;
	public GameObject mPetObj;
	public GameObject mItemObj;
	
	public UILabel mFoodWordTypeLb;
	public UILabel mPetWordTypeLb;
	public UISprite mItemSpt;
	
	private Data_ShopItem mShopItem;
	
	public void AssignStart(Data_ShopItem _shopItem){
		mShopItem = _shopItem;
		
		mNameLb.text = mShopItem.SHP_ItemName;
		mTypeNameLb.text = mShopItem.SHP_TypeName;
		mPriceLb.text = mShopItem.SHP_Price.ToString();
		
		mDisableObj.SetActive(false);
		mFoodObj.SetActive(false);
		mPetObj.SetActive(false);
		mItemObj.SetActive(false);
		
		// pet type
		if(mShopItem.SHP_ItemType == 1){						
			// For pet entries, SHP_ID holds the pet type ID as text; owning any pet of that type
			// shows the disabled overlay.
			for(int i=0; i < PlayerInfo.Share.plyPetInfo.Count; i++){
				if(PlayerInfo.Share.plyPetInfo[i].PET_TypeID == int.Parse(mShopItem.SHP_ID)){
					mDisableObj.SetActive(true);
					break;
				}
			}
			
			mPetObj.SetActive(true);
			mPetWordTypeLb.text = mShopItem.SHP_SptWord;
		
		// food type
		}else if(mShopItem.SHP_ItemType == 2){																	
			mFoodObj.SetActive(true);
			mFoodWordTypeLb.text = mShopItem.SHP_SptWord;
		
		// item type 			
		}else{															
			mItemObj.SetActive(true);
			// Item entries with ID "a" use the double-coin sprite; any other ID shows double-time.
			if(mShopItem.SHP_ID == "a"){
				mItemSpt.spriteName = "doubleCoin";
			}else{
				mItemSpt.spriteName = "doubleTime";
			}
		}
	}
	
	public void OwnedClickSelf(){
		// check if own this pet
		bool isFullGrow = false;
		for(int i=0; i < PlayerInfo.Share.plyPetInfo.Count; i++){
			// Buying a pet type you already own is allowed only once a pet of that type has
			// reached life stage 2 or more; otherwise the click does nothing.
			if(PlayerInfo.Share.plyPetInfo[i].PET_TypeID == int.Parse(mShopItem.SHP_ID) && PlayerInfo.Share.plyPetInfo[i].PET_LifeStage >= 2){
				isFullGrow = true;
				break;
			}
		}
		if(!isFullGrow){
			return;
		}
		
		VELNOLOR_PopUpPanel.Share.XCustomYesNo("確認購買", "你已擁有了牠了，仍要確定購買[" + mShopItem.SHP_ItemName + mShopItem.SHP_TypeName+ "]嗎？", new EventDelegate(()=>{
			// The overlay is shown only when a pet purchase succeeded.
			if(AddItem() && mShopItem.SHP_ItemType == 1){
				mDisableObj.SetActive(true);
			}
		}));
	}
	
	public void ClickSelf(){
		VELNOLOR_PopUpPanel.Share.XCustomYesNo("確認購買", "是否確定購買[" + mShopItem.SHP_ItemName + mShopItem.SHP_TypeName+ "]？", new EventDelegate(()=>{
			if(AddItem() && mShopItem.SHP_ItemType == 1){
				mDisableObj.SetActive(true);
			}
		}));
	}
	
	private bool AddItem(){
		// When money is short, nothing is granted or charged.
		if(PlayerInfo.Share.plyInfo.PLY_Money < mShopItem.SHP_Price){
			VELNOLOR_PopUpPanel.Share.XCustomOK("無法購買", "你的金錢不足" + mShopItem.SHP_Price +"，無法購買此商品", null);
			return false;
		}
		
		if(mShopItem.SHP_ItemType == 1){
			Info_Pet petInfo = GameDataTable.Share.GetPetInfo(int.Parse(mShopItem.SHP_ID));
						
			if(petInfo.IPET_Type == 1){
				// The new pet's name repeats SHP_SptWord twice, followed by a suffix chosen by
				// IPET_Type.
				PlayerInfo.Share.AddPet(int.Parse(mShopItem.SHP_ID), mShopItem.SHP_SptWord + mShopItem.SHP_SptWord +"小白兔");
			}else if(petInfo.IPET_Type == 2){
				PlayerInfo.Share.AddPet(int.Parse(mShopItem.SHP_ID), mShopItem.SHP_SptWord + mShopItem.SHP_SptWord+"小企鵝");
			}else if(petInfo.IPET_Type == 3){
				PlayerInfo.Share.AddPet(int.Parse(mShopItem.SHP_ID), mShopItem.SHP_SptWord + mShopItem.SHP_SptWord +"北極熊");
			}
		}else if(mShopItem.SHP_ItemType == 2){
			
			// Word types 1 and 2 grant one of every word in the target's column, in hiragana or
			// katakana to match the form of SHP_ID.
			if(mShopItem.SHP_WordType == 1 || mShopItem.SHP_WordType == 2){
				dWord targetObj = Word.GetWord(mShopItem.SHP_ID);
				System.Collections.Generic.List<dWord> sameColWord =Word.GetSameColumn(targetObj.Column);	// get same column word
				bool isHiraWord = Word.isHira(mShopItem.SHP_ID);
				for(int i=0; i < sameColWord.Count; i++){
					PlayerInfo.Share.UpdateItem(isHiraWord? sameColWord[i].JAP_H: sameColWord[i].JAP_K, 1, true);
				}
			}else{					// get same vocab, with the same type, difficulty
				dVocab targetObj = Vocab.GetVocab(mShopItem.SHP_ID);
				System.Collections.Generic.List<dVocab> sameTypeVocab = Vocab.GetSameType(targetObj.TypeNum, 0);
				for(int i=0; i < sameTypeVocab.Count; i++){
					PlayerInfo.Share.UpdateItem(sameTypeVocab[i].JAP, 1, true);		// the vocab  jap string always only have 1 -> no need to check if hira or kata
				}
			}
		}else if(mShopItem.SHP_ItemType == 3){
			if(mShopItem.SHP_ID == "a"){
				VELNOLOR_DataSaving.Share.BuyOne_DoubleCoinItem();
			}else if(mShopItem.SHP_ID == "b"){
				VELNOLOR_DataSaving.Share.BuyOne_DoubleTimeItem();
			}
		}
		
		// The price is taken after the goods are granted.
		PlayerInfo.Share.UpdateMoney(-mShopItem.SHP_Price);
		
		// Closes any open question or status and redraws the current pet, so new pets and counts
		// show at once.
		EachPet.Share.ForceClosePetQuestionOrStatus();
		HomeManager.Share.AfterAddPetReassign();
		return true;
	}
}
