/*
 * Loads and saves the game's persistent state. Each save serializes a record, converts it to
 * Base64 and passes it through Crypt.Encrypt; each load reverses those steps. Player, item and
 * illustration data are wrapped in en_ classes and written with BinaryFormatter to files under
 * DataPathManager.persistentDataPath. Pets, the wrong-answer list and two item counters are kept
 * in PlayerPrefs. Loading the player also updates the login streak, saves the profile and loads
 * the pets, which opens the home panel. If there is no player file, the CreatePlayerManager panel
 * opens instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;

public class VELNOLOR_DataSaving : MonoBehaviour {
	public static VELNOLOR_DataSaving Share;
	/// <summary>
	/// Answers given wrongly and not yet answered right. It can hold duplicates, because each wrong
	/// answer appends and a right answer removes only the first match.
	/// </summary>
	public List<string> WrongAnsRecord = new List<string>();

	#region Common
	public void mAwake()
	{
		Share = this;
	}
	#endregion

	/// <summary>
	/// Illustrations load before the player, so they are already present when Load_PetData opens
	/// the home panel. Items and wrong answers are read after that panel has opened.
	/// </summary>
	public void StartLoadData()
	{
		Load_IllustratorData();
		Load_PlayerData();
		Load_ItemData();
		Load_WrongAns();
	}


	#region DataPlayer
	void Load_PlayerData()
	{
		// A missing player file marks a new player. Pets hang off the player's owned IDs, so they
		// load only on the branch where the file exists.
		if (File.Exists(DataPathManager.persistentDataPath + DataPathCenter.file_PlayerInfo))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(DataPathManager.persistentDataPath + DataPathCenter.file_PlayerInfo, FileMode.Open);
			en_Data_PlayerInfo enPlayerData = (en_Data_PlayerInfo)bf.Deserialize(file);
			file.Close();

			// Reverses Save_PlayerData: decrypt the string, decode the Base64 back to bytes, then
			// deserialize into Data_PlayerInfo.
			byte[] _PlayerInfoData = Convert.FromBase64String(Crypt.Decrypt(enPlayerData.en_PlayerInfo_Str));
			PlayerInfo.Share.plyInfo = (Data_PlayerInfo)Serialization.Deserialize(_PlayerInfoData);

			// Updates the streak and last-login time and writes the file back before any pet is
			// loaded.
			DailyLoginInfoUpdate();

			Load_PetData();
		}
		else 
		{	// 新用戶建立角色
			Debug.Log("New Player");
			CreatePlayerManager.Share.OpenPanel();
		}
	}

	public void Save_PlayerData()
	{
		// File.Create truncates an existing file, so each save replaces the whole profile.
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create (DataPathManager.persistentDataPath + DataPathCenter.file_PlayerInfo);

		en_Data_PlayerInfo enPlayerData = new en_Data_PlayerInfo();
		byte[] _PlayerInfoData = Serialization.Serialize(PlayerInfo.Share.plyInfo);
		enPlayerData.en_PlayerInfo_Str = Crypt.Encrypt(Convert.ToBase64String(_PlayerInfoData, 0, _PlayerInfoData.Length));

		bf.Serialize(file, enPlayerData);
		file.Close();
	}

	/// <summary>
	/// Example: last login yesterday, today now. AddDays(1).Date equals today, so the streak goes
	/// up by one. Last login three days ago resets the streak to 1. A login on the same day matches
	/// neither branch, so the streak is unchanged.
	/// </summary>
	void DailyLoginInfoUpdate()
	{	Debug.Log("DailyLoginInfo Updated");
		if (PlayerInfo.Share.plyInfo.PLY_LastLoginDate.AddDays(1).Date == DateTime.Today.Date)
		{	// 連續登入更新
			PlayerInfo.Share.plyInfo.PLY_ContinLogin++;
		}
		else if (PlayerInfo.Share.plyInfo.PLY_LastLoginDate.Date < DateTime.Today)
			PlayerInfo.Share.plyInfo.PLY_ContinLogin = 1;
		// This check uses elapsed hours, not calendar days. A login at 23:00 followed by one at
		// 08:00 the next day raises the streak but shows no popup, because only 9 hours have
		// passed.
		if ((DateTime.Now - PlayerInfo.Share.plyInfo.PLY_LastLoginDate).TotalHours >= 24)
			VELNOLOR_PopUpPanel.Share.XCustomOK("歡迎回來", "你已經超過一整天沒登入了，寵物們很掛念你呢！", null);

		// The timestamp is written only after both checks, because they compare against the
		// previous login.
		PlayerInfo.Share.plyInfo.PLY_LastLoginDate = System.DateTime.Now;
		Save_PlayerData();
	}
	#endregion

	#region DataPet
	/// <summary>
	/// Rebuilds the pet list from PLY_OwnedPetID. An ID with no PlayerPrefs entry adds nothing to
	/// the list.
	/// </summary>
	void Load_PetData()
	{
		PlayerInfo.Share.plyPetInfo = new List<Data_Pet>();

		for (int i = 0; i < PlayerInfo.Share.plyInfo.PLY_OwnedPetID.Length; i ++)
		{
			// The key is file_PetInfo plus the ID padded to three digits, so ID 7 gets the suffix
			// 007. This matches the key Save_PetData writes.
			if (PlayerPrefs.HasKey(DataPathCenter.file_PetInfo + PlayerInfo.Share.plyInfo.PLY_OwnedPetID[i].ToString("D03")))
			{
				string _codedStr = PlayerPrefs.GetString(DataPathCenter.file_PetInfo + PlayerInfo.Share.plyInfo.PLY_OwnedPetID[i].ToString("D03"));
				byte[] _PetInfoData = Convert.FromBase64String(Crypt.Decrypt(_codedStr));
				Data_Pet thePet = (Data_Pet)Serialization.Deserialize(_PetInfoData);
				PlayerInfo.Share.plyPetInfo.Add(thePet);
				Debug.Log(thePet.PET_ID + thePet.PET_Name + ":: " + thePet.PET_CorrectAnsCount);
			}
		}
		// Once the pets are in place, all panels close and the home panel opens.
		ScriptManager.Share.CloseAllPanel();
		HomeManager.Share.OpenPanel();
	}

	/// <summary>
	/// Writes only this pet's PlayerPrefs entry and leaves PLY_OwnedPetID untouched. The pet loads
	/// again only if its ID is already listed there.
	/// </summary>
	public void Save_PetData(Data_Pet _pet)
	{
		byte[] bytes = Serialization.Serialize(_pet);
		PlayerPrefs.SetString(DataPathCenter.file_PetInfo + _pet.PET_ID.ToString("D03"), Crypt.Encrypt(Convert.ToBase64String(bytes, 0, bytes.Length)));
	}
	#endregion

	#region DataItem
	void Load_ItemData()
	{
		// Without a file, plyItem keeps whatever PlayerInfo already holds.
		if (File.Exists(DataPathManager.persistentDataPath + DataPathCenter.file_Item))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(DataPathManager.persistentDataPath + DataPathCenter.file_Item, FileMode.Open);
			en_Data_Item _enItem = (en_Data_Item)bf.Deserialize(file);
			file.Close();

			byte[] bytes = Convert.FromBase64String(Crypt.Decrypt(_enItem.en_Item_Str));
			PlayerInfo.Share.plyItem = (List<Data_Item>)Serialization.Deserialize(bytes);
		}
	}
	
	public void Save_ItemData()
	{
		// An empty list writes nothing, so an existing item file keeps its earlier contents.
		if (PlayerInfo.Share.plyItem.Count <= 0)
			return;
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create (DataPathManager.persistentDataPath + DataPathCenter.file_Item);

		en_Data_Item _enItem = new en_Data_Item();
		byte[] bytes = Serialization.Serialize(PlayerInfo.Share.plyItem);
		_enItem.en_Item_Str = Crypt.Encrypt(Convert.ToBase64String(bytes, 0, bytes.Length));

		bf.Serialize(file, _enItem);
		file.Close();
	}
	#endregion

	#region DataWrongAns
	void Load_WrongAns()
	{
		// Without the key, WrongAnsRecord keeps its initial empty list.
		if (!PlayerPrefs.HasKey(DataPathCenter.file_WrongAns))
			return;
		string _codedStr = PlayerPrefs.GetString(DataPathCenter.file_WrongAns);
		byte[] _AnsData = Convert.FromBase64String(Crypt.Decrypt(_codedStr));
		WrongAnsRecord = (List<string>)Serialization.Deserialize(_AnsData);
	}
	
	void Save_WrongAns()
	{
		byte[] bytes = Serialization.Serialize(WrongAnsRecord);
		PlayerPrefs.SetString(DataPathCenter.file_WrongAns, Crypt.Encrypt(Convert.ToBase64String(bytes, 0, bytes.Length)));
	}
	
	/// <summary>
	/// A right answer removes one matching occurrence and a wrong one appends. Answering "A"
	/// wrongly twice and then rightly once leaves one "A". The list is saved after every call.
	/// </summary>
	public void Answer_RightWrongAns(string _ans, bool _isCorrect)
	{
		if (_isCorrect)
		{
			for (int i = 0; i < WrongAnsRecord.Count; i++)
			{
				if (_ans == WrongAnsRecord[i])
				{
					WrongAnsRecord.RemoveAt(i);
					break;
				}
			}
		}
		else 
			WrongAnsRecord.Add(_ans);
		Save_WrongAns();
	}
	#endregion


	#region Illustrator
	void Load_IllustratorData()
	{
		// Without a file, plyIllustrator keeps whatever PlayerInfo already holds.
		if (File.Exists(DataPathManager.persistentDataPath + DataPathCenter.file_Illustrator))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(DataPathManager.persistentDataPath + DataPathCenter.file_Illustrator, FileMode.Open);
			en_Data_Illustrator _enIllustrator = (en_Data_Illustrator)bf.Deserialize(file);
			file.Close();
			
			byte[] bytes = Convert.FromBase64String(Crypt.Decrypt(_enIllustrator.en_Illustrator_Str));
			PlayerInfo.Share.plyIllustrator = (List<Data_Illustrator>)Serialization.Deserialize(bytes);
		}
	}
	
	public void Save_IllustratorData()
	{
		// An empty list writes nothing, so an existing illustration file keeps its earlier
		// contents.
		if (PlayerInfo.Share.plyIllustrator.Count <= 0)
			return;
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create (DataPathManager.persistentDataPath + DataPathCenter.file_Illustrator);
		
		en_Data_Illustrator _enIllustrator = new en_Data_Illustrator();
		byte[] bytes = Serialization.Serialize(PlayerInfo.Share.plyIllustrator);
		_enIllustrator.en_Illustrator_Str = Crypt.Encrypt(Convert.ToBase64String(bytes, 0, bytes.Length));
		
		bf.Serialize(file, _enIllustrator);
		file.Close();
	}
	#endregion
	
	#region Pref
	// Item
	public void BuyOne_DoubleCoinItem()
	{
		// Each counter is a read-modify-write on PlayerPrefs with a default of 0. Using an item
		// when the count is 0 stores -1.
		PlayerPrefs.SetInt(DataPathCenter.pref_DoubleCoin, (Get_DoubleCoinItem() + 1));
	}
	public void UseOne_DoubleCoinItem()
	{
		PlayerPrefs.SetInt(DataPathCenter.pref_DoubleCoin, (Get_DoubleCoinItem() - 1));
	}
	public int Get_DoubleCoinItem()
	{
		return PlayerPrefs.GetInt(DataPathCenter.pref_DoubleCoin, 0);
	}
	
	public void BuyOne_DoubleTimeItem()
	{
		PlayerPrefs.SetInt(DataPathCenter.pref_DoubleTime, (Get_DoubleTimeItem() + 1));
	}
	public void UseOne_DoubleTimeItem()
	{
		PlayerPrefs.SetInt(DataPathCenter.pref_DoubleTime, (Get_DoubleTimeItem() - 1));
	}
	public int Get_DoubleTimeItem()
	{
		return PlayerPrefs.GetInt(DataPathCenter.pref_DoubleTime, 0);
	}
	#endregion
	
	/// <summary>
	/// Runs from the component's context menu. It clears every PlayerPrefs key, including pets,
	/// wrong answers, item counters and the end-game best scores, then deletes the three data
	/// files. Data already in memory is left as it is.
	/// </summary>
	[ContextMenu("DeleteAll")]
	public void DeleteAllData()
	{
		PlayerPrefs.DeleteAll();
		File.Delete(DataPathManager.persistentDataPath + DataPathCenter.file_PlayerInfo);
		File.Delete(DataPathManager.persistentDataPath + DataPathCenter.file_Item);
		File.Delete(DataPathManager.persistentDataPath + DataPathCenter.file_Illustrator);
	}
	
}
