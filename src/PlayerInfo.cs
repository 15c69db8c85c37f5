/*
 * Holds the player's runtime data (profile, pets, word items and illustrator records) as one
 * shared instance, and keeps the name, level, exp bar and money display in step with it. Each
 * mutating method changes the in-memory lists or plyInfo first and then calls the matching
 * VELNOLOR_DataSaving save, so storage follows memory after every change. mAwake must run before
 * anything reads Share, and SetUpInfoValue needs plyInfo filled in before it draws the labels.
 * Pets, items and illustrator records are found by linear search over their lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfo : MonoBehaviour {

	public static PlayerInfo Share;

	public Data_PlayerInfo plyInfo;
	public List<Data_Pet> plyPetInfo;
	public List<Data_Item> plyItem;
	public List<Data_Illustrator> plyIllustrator;

	public UILabel mNameLb;
	public UILabel mLvLb;
	public CustomBar mExpBar;
	public ValueChanging mMoneyVC;

	private Data_Item tempItem;

	public void mAwake () {
		Share = this;
	}

	/// <summary>
	/// A null argument keeps the current plyInfo, so this can redraw from data already assigned;
	/// the level label is worked out from the bar's curve, not read from the stored PLY_Level.
	/// </summary>
	public void SetUpInfoValue (Data_PlayerInfo _info = null) {//called after assign plyInfo from datasaving
		if (_info!=null)
			plyInfo = _info;

		//private data value
		mNameLb.text = plyInfo.PLY_Name;
		mExpBar.SetUpBar(GameDataTable.Share.PlayerLevelCurve, plyInfo.PLY_Exp, false);
		mLvLb.text = "Lv."+mExpBar.GetLevelFromExp(plyInfo.PLY_Exp);
		mMoneyVC.SetUpValue(plyInfo.PLY_Money);
	}

	public void LevelUp () {
		mLvLb.text = "Lv."+mExpBar.currentLevel;
	}

	[ContextMenu("TestAddEXPMONEY")]
	public void Test_UpdateExpAndMoney () {
		UpdateExp(mExpBar.GetCombineMaxExp());
		UpdateMoney(100);
	}

	/// <summary>
	/// Adds the exp, recomputes PLY_Level from the new total, saves, and only then hands the added
	/// amount and delay to the bar's animation.
	/// </summary>
	public void UpdateExp (int _addValue, float _delayTime = 0f) {
		plyInfo.PLY_Exp += _addValue;
		plyInfo.PLY_Level = mExpBar.GetLevelFromExp(plyInfo.PLY_Exp);
		VELNOLOR_DataSaving.Share.Save_PlayerData();
		mExpBar.UpdateBar(_addValue, _delayTime);
	}

	public void UpdateMoney (int _addValue, float _delayTime = 0f) {
		plyInfo.PLY_Money += _addValue;
		VELNOLOR_DataSaving.Share.Save_PlayerData();
		mMoneyVC.UpdateValue(_addValue, _delayTime);
	}

	/// <summary>
	/// The new ID is the list count plus one, so with 4 pets stored the new pet gets ID 5. The ID
	/// is also appended to PLY_OwnedPetID by copying the array into a list and back, because an
	/// array cannot grow.
	/// </summary>
	public void AddPet (int _petTypeID, string _name) {
		//private data update
		Data_Pet _newPet = new Data_Pet();
		_newPet.PET_CreateDate = System.DateTime.Now;
		_newPet.PET_ID = plyPetInfo.Count+1;
		_newPet.PET_Name = _name;
		_newPet.PET_TypeID = _petTypeID;
		plyPetInfo.Add(_newPet);
		VELNOLOR_DataSaving.Share.Save_PetData(_newPet);

		//private player infomation update
		List<int> _combineInfo = new List<int>(plyInfo.PLY_OwnedPetID);
		_combineInfo.Add(_newPet.PET_ID);
		plyInfo.PLY_OwnedPetID = _combineInfo.ToArray();
		VELNOLOR_DataSaving.Share.Save_PlayerData();
	}

	/// <summary>
	/// Replaces the stored entry whose PET_ID matches and saves it; an unmatched ID is only logged
	/// and nothing is added.
	/// </summary>
	public void UpdatePet (Data_Pet _pet) {
		for (int i=0;i<plyPetInfo.Count;i++) {
			if (plyPetInfo[i].PET_ID == _pet.PET_ID) {
				plyPetInfo[i] = _pet;
				VELNOLOR_DataSaving.Share.Save_PetData(plyPetInfo[i]);
				Debug.Log("Update pet : "+_pet.PET_ID);
				return;
			}
		}
		Debug.Log("Cannot find pet : "+_pet.PET_ID);
	}

	public Data_Pet GetPet (int _id) {
		for (int i=0;i<plyPetInfo.Count;i++) {
			if (plyPetInfo[i].PET_ID == _id) {
				return plyPetInfo[i];
			}
		}
		return null;
	}

	/// <summary>
	/// With isAdditive the amount is added to the existing count, otherwise it overwrites it, and
	/// both results are clamped to 0..ItemMax, so a count of 3 with -5 added becomes 0. An unknown
	/// name creates a new entry from _addAmount alone in either mode.
	/// </summary>
	public void UpdateItem (string _itemName, int _addAmount, bool isAdditive = false) {
		for (int i=0;i<plyItem.Count;i++) {
			if (plyItem[i].ITM_Word == _itemName) {
				if (isAdditive) {
					plyItem[i].ITM_Count = Mathf.Clamp(plyItem[i].ITM_Count + _addAmount, 0, GameDataTable.ItemMax);
				}
				else {
					plyItem[i].ITM_Count = Mathf.Clamp(_addAmount, 0, GameDataTable.ItemMax);
				}
				VELNOLOR_DataSaving.Share.Save_ItemData();
				return;
			}
		}
		//not found
		tempItem = new Data_Item();
		tempItem.ITM_Word = _itemName;
		tempItem.ITM_Count = Mathf.Clamp(_addAmount, 0, GameDataTable.ItemMax);
		plyItem.Add(tempItem);
		VELNOLOR_DataSaving.Share.Save_ItemData();
	}

	/// <summary>
	/// For an unknown name this returns a new Data_Item that is neither added to plyItem nor saved,
	/// so callers get an object instead of null.
	/// </summary>
	public Data_Item GetItem (string _itemName) {
		for (int i=0;i<plyItem.Count;i++) {
			if (plyItem[i].ITM_Word == _itemName) {
				return plyItem[i];
			}
		}
		tempItem = new Data_Item();
		tempItem.ITM_Word = _itemName;
		return tempItem;
	}

	/// <summary>
	/// Each pet, life stage and status combination is recorded once. The name joins the shop
	/// entry's SHP_SptWord twice with a suffix chosen by IPET_Type; for types other than 1 to 3,
	/// ILL_Name is not set here.
	/// </summary>
	public void AddIllustrator (int _petID, int _lifeStage, int _status) {
		if (GetIllustrator(_petID, _lifeStage, _status) != null)
			return;
		Data_Illustrator _newIll = new Data_Illustrator();
		_newIll.ILL_AchieveTime = System.DateTime.Now;
		_newIll.ILL_PetID = _petID;
		_newIll.ILL_LifeStage = _lifeStage;
		_newIll.ILL_Status = _status;

		Info_Pet _petInfo = GameDataTable.Share.GetPetInfo(_petID);
		Data_ShopItem _shopItem = GameDataTable.Share.GetShopItem(_petID.ToString());
		if (_petInfo.IPET_Type == 1) {
			_newIll.ILL_Name = _shopItem.SHP_SptWord+_shopItem.SHP_SptWord+"小白兔";
		}
		else if (_petInfo.IPET_Type == 2) {
			_newIll.ILL_Name = _shopItem.SHP_SptWord+_shopItem.SHP_SptWord+"小企鵝";
		}
		else if (_petInfo.IPET_Type == 3) {
			_newIll.ILL_Name = _shopItem.SHP_SptWord+_shopItem.SHP_SptWord+"小極熊";
		}
		plyIllustrator.Add(_newIll);
		VELNOLOR_DataSaving.Share.Save_IllustratorData();
	}

	public Data_Illustrator GetIllustrator (int _petID, int _lifeStage, int _status) {
		for (int i=0;i<plyIllustrator.Count;i++) {
			if (plyIllustrator[i].ILL_PetID == _petID && plyIllustrator[i].ILL_LifeStage == _lifeStage && plyIllustrator[i].ILL_Status == _status) {
				return plyIllustrator[i];
			}
		}
		return null;
	}

	public bool isIllustratorType (int _petID, int _lifeStage) { //only check petID and lifeStage
		for (int i=0;i<plyIllustrator.Count;i++) {
			if (plyIllustrator[i].ILL_PetID == _petID && plyIllustrator[i].ILL_LifeStage == _lifeStage) {
				return true;
			}
		}
		return false;
	}

}

public enum PetType {
	Rabbit = 1,
	Penguin = 2,
	PolarBear = 3,
}

public enum PetStatus {
	Normal = 1,
	Happy = 2,
	Satisfied = 3,
	Sad = 4,
	Hungry = 5,
	Sleepy = 6,
	Angry = 7,
}

public enum SpecialStatus {
	Normal = 1,
	PostAngry = 2,
}
