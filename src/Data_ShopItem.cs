/*
 * Plain record describing one shop entry. Unlike the saved data classes, it is not marked
 * serializable.
 */
using UnityEngine;

public class Data_ShopItem {
	public string SHP_ID;
	public int SHP_ItemType;
	public int SHP_WordType;
	public string SHP_ItemName;
	public string SHP_TypeName;
	public int SHP_Price;
	public string SHP_Description;
	public string SHP_SptWord;
	public int SHP_ColorType;
}
