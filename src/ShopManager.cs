/*
 * Fills the shop's scrolling grid with the ShopItemData entries that match two tab choices, an
 * item-type tab and a word-type tab, and shows overlay objects on the tabs that are not selected.
 * Every tab click stores its number and rebuilds the list through AssignStart, which reuses grid
 * children as a pool. The choices live in the two TapNum fields, start at 1 in mAwake and are kept
 * between openings of the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour {

	public static ShopManager Share;

	public UIGrid scrollGrid;
	public UIScrollView mScroll;
	public GameObject shopItemPref;
	public GameObject[] disableItemTap;
	public GameObject[] disableWordTap;

	private int TapNum_ItemType;
	private int TapNum_WordType;

	public void mAwake () {
		Share = this;
		TapNum_ItemType = 1;
		TapNum_WordType = 1;
	}

	public void OpenPanel () {
		gameObject.SetActive(true);
		AssignStart();
	}

	public void ClosePanel () {
		gameObject.SetActive(false);
	}

	public void TapItemType_Food () {
		TapNum_ItemType = 1;
		AssignStart();
	}

	public void TapItemType_Pet () {
		TapNum_ItemType = 2;
		AssignStart();
	}

	public void TapItemType_Item () {
		TapNum_ItemType = 3;
		AssignStart();
	}

	public void TapWordType_Hira () {
		TapNum_WordType = 1;
		AssignStart();
	}

	public void TapWordType_Kata () {
		TapNum_WordType = 2;
		AssignStart();
	}

	public void TapWordType_Food () {
		TapNum_WordType = 3;
		AssignStart();
	}

	public void TapDonation () {
		SettingManager.Share.OpenPanel();
	}

	private void EnableItemTap () {
		for (int j=0;j<disableItemTap.Length;j++) {
			// Each overlay is active except on the selected tab: with TapNum_ItemType 2, index 1
			// is hidden and indexes 0 and 2 are shown. All word-tab overlays stay on while the
			// item tab is 3.
			disableItemTap[j].SetActive(TapNum_ItemType != j+1);
		}
		for (int j=0;j<disableWordTap.Length;j++) {
			disableWordTap[j].SetActive(TapNum_WordType != j+1 || TapNum_ItemType == 3);
		}
	}

	public void AssignStart () {
		List<Data_ShopItem> _shopItemList = new List<Data_ShopItem>();
		// The first item tab lists SHP_ItemType 2 and the second lists SHP_ItemType 1; both keep
		// only entries whose SHP_WordType equals the word tab number.
		if (TapNum_ItemType == 1)
		{
			if (TapNum_WordType == 1)
			{
				for (int i=0;i<GameDataTable.Share.ShopItemData.Length;i++)
				{
					if (GameDataTable.Share.ShopItemData[i].SHP_ItemType == 2 && GameDataTable.Share.ShopItemData[i].SHP_WordType == 1)
						_shopItemList.Add(GameDataTable.Share.ShopItemData[i]);
				}
			}
			else if (TapNum_WordType == 2)
			{
				for (int i=0;i<GameDataTable.Share.ShopItemData.Length;i++)
				{
					if (GameDataTable.Share.ShopItemData[i].SHP_ItemType == 2 && GameDataTable.Share.ShopItemData[i].SHP_WordType == 2)
						_shopItemList.Add(GameDataTable.Share.ShopItemData[i]);
				}
			}
			else if (TapNum_WordType == 3)
			{
				for (int i=0;i<GameDataTable.Share.ShopItemData.Length;i++)
				{
					if (GameDataTable.Share.ShopItemData[i].SHP_ItemType == 2 && GameDataTable.Share.ShopItemData[i].SHP_WordType == 3)
						_shopItemList.Add(GameDataTable.Share.ShopItemData[i]);
				}
			}
		}
		else if (TapNum_ItemType == 2)
		{
			if (TapNum_WordType == 1)
			{
				for (int i=0;i<GameDataTable.Share.ShopItemData.Length;i++)
				{
					if (GameDataTable.Share.ShopItemData[i].SHP_ItemType == 1 && GameDataTable.Share.ShopItemData[i].SHP_WordType == 1)
						_shopItemList.Add(GameDataTable.Share.ShopItemData[i]);
				}
			}
			else if (TapNum_WordType == 2)
			{
				for (int i=0;i<GameDataTable.Share.ShopItemData.Length;i++)
				{
					if (GameDataTable.Share.ShopItemData[i].SHP_ItemType == 1 && GameDataTable.Share.ShopItemData[i].SHP_WordType == 2)
						_shopItemList.Add(GameDataTable.Share.ShopItemData[i]);
				}
			}
			else if (TapNum_WordType == 3)
			{
				for (int i=0;i<GameDataTable.Share.ShopItemData.Length;i++)
				{
					if (GameDataTable.Share.ShopItemData[i].SHP_ItemType == 1 && GameDataTable.Share.ShopItemData[i].SHP_WordType == 3)
						_shopItemList.Add(GameDataTable.Share.ShopItemData[i]);
				}
			}
		}
		else if (TapNum_ItemType == 3)
		{
			// The third item tab takes every SHP_ItemType 3 entry and ignores the word tab.
			for (int i=0;i<GameDataTable.Share.ShopItemData.Length;i++)
			{
				if (GameDataTable.Share.ShopItemData[i].SHP_ItemType == 3)
					_shopItemList.Add(GameDataTable.Share.ShopItemData[i]);
			}
		}

		for (int i=0;i<_shopItemList.Count;i++)
		{
			// Instantiate adds the copy as the last child, so childCount grows inside the loop and
			// exactly enough children are made: with 3 children and 5 items, copies are added at i
			// = 3 and 4.
			if (i >= scrollGrid.transform.childCount)
			{
				Instantiate(shopItemPref, scrollGrid.transform);
			}
		}

		// Children are never destroyed; ones left over from a longer earlier list are only
		// deactivated.
		for (int i=0;i<scrollGrid.transform.childCount;i++)
		{
			if (i < _shopItemList.Count)
			{
				scrollGrid.transform.GetChild(i).gameObject.SetActive(true);
				scrollGrid.transform.GetChild(i).GetComponent<EachShopItem>().AssignStart(_shopItemList[i]);
			}
			else
			{
				scrollGrid.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		// Layout and scroll position are recomputed after the children change, so both reflect the
		// new list.
		scrollGrid.Reposition();
		mScroll.ResetPosition();
		EnableItemTap();
	}
}
