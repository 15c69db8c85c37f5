/*
 * Names the save files and PlayerPrefs keys. The save folder is Application.persistentDataPath
 * plus a slash, so a file name can be appended directly.
 */
using UnityEngine;

// 存檔檔名與 PlayerPrefs 的鍵
public class DataPathCenter {
	public const string file_PlayerInfo = "PlayerInfo.dat";
	public const string file_Item = "Item.dat";
	public const string file_Illustrator = "Illustrator.dat";
	public const string file_PetInfo = "PetInfo_";
	public const string file_WrongAns = "WrongAns";
	public const string pref_DoubleCoin = "DoubleCoinItem";
	public const string pref_DoubleTime = "DoubleTimeItem";
	public const string prefer_LastPetID = "LastPetID";
}

public class DataPathManager {
	public static string persistentDataPath {
		get { return Application.persistentDataPath + "/"; }
	}
}
