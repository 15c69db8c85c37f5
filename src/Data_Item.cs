/*
 * Serializable word-and-count item, plus a wrapper that holds the encoded item list as one string.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Data_Item
{
	public string ITM_Word;
	public int ITM_Count;
}

[System.Serializable]
public class en_Data_Item
{
	public string en_Item_Str;
}
