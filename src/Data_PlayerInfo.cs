/*
 * Serializable player profile and its encoded-string wrapper. PLY_OwnedPetID decides which pet
 * records are loaded, and the login fields are refreshed on each load.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Data_PlayerInfo {
	public string PLY_Name;
	public int PLY_Level;
	public int PLY_Exp;
	public int PLY_Money;
	public int[] PLY_OwnedPetID;
	public DateTime PLY_CreateDate;
	public DateTime PLY_LastLoginDate;
	public int PLY_ContinLogin;
	public int PLY_TotalCorrectCount;
	public int PLY_ContinCorrectCount;
}

[System.Serializable]
public class en_Data_PlayerInfo
{
	public string en_PlayerInfo_Str;
}
