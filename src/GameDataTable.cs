/*
 * Loads all game tables once, when the static Share instance is created, from text assets under
 * Resources/Data. Four tab-separated tables fill fields by header name, dialogs split their cells
 * on '|', and the level curve is comma-separated integers. Lookups scan in order and give null
 * when nothing matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

// 遊戲資料表：由 Resources/Data 的文字表讀入
public class GameDataTable {
	public static GameDataTable Share = new GameDataTable();
	public static bool isEnglish = false;

	public const int HungryHour = 4;
	public const int NoEnergyHour = 16;
	public const int FeedAddHour = 6;
	public const int ItemMax = 99;
	public const int TotalPetChoice = 4;
	public const int Exp_CorrectFeed = 10;
	public const int Exp_WrongFeed = 2;

	public dWord[] WordData;
	public dVocab[] VocabData;
	public Info_Pet[] PetInfo;
	public Data_ShopItem[] ShopItemData;
	public Class_StatusDialog[] StatusDialog;
	public int[] PlayerLevelCurve;

	// 五十音的段與行（首 = あいうえお 行）
	public List<string> ColumnWord = new List<string> { "a", "i", "u", "e", "o" };
	public List<string> RowWord = new List<string> { "", "k", "s", "t", "n", "h", "m", "y", "r", "w" };

	public GameDataTable(){
		WordData = ReadTable<dWord>("Data/WordData");
		VocabData = ReadTable<dVocab>("Data/VocabData");
		PetInfo = ReadTable<Info_Pet>("Data/PetInfo");
		ShopItemData = ReadTable<Data_ShopItem>("Data/ShopItemData");

		List<Class_StatusDialog> dialogs = new List<Class_StatusDialog>();
		foreach(string[] row in ReadRows("Data/StatusDialog")){
			Class_StatusDialog dialog = new Class_StatusDialog();
			// Column 0 holds the Chinese lines and column 1 the English; a row with only one
			// column throws IndexOutOfRangeException.
			dialog.CHI_Dialog = row[0].Split('|');
			dialog.ENG_Dialog = row[1].Split('|');
			dialogs.Add(dialog);
		}
		StatusDialog = dialogs.ToArray();

		string[] curve = Resources.Load<TextAsset>("Data/PlayerLevelCurve").text.Split(',');
		// Trim tolerates spaces and a trailing newline; an empty entry, as from a trailing comma,
		// makes int.Parse throw.
		PlayerLevelCurve = Array.ConvertAll(curve, s => int.Parse(s.Trim()));
	}

	public static string GetVocabTypeString(int _type){
		switch(_type){
		case 30:
			return isEnglish ? "Animal" : "動物";
		case 31:
			return isEnglish ? "Color" : "顏色";
		case 32:
			return isEnglish ? "Weather" : "天氣";
		case 33:
			return isEnglish ? "Body" : "身體";
		default:
			return string.Empty;
		}
	}

	public Info_Pet GetPetInfo(int _petID){
		for(int i = 0; i < PetInfo.Length; i++){
			if(PetInfo[i].IPET_ID == _petID)
				return PetInfo[i];
		}
		return null;
	}

	public Data_ShopItem GetShopItem(string _id){
		for(int i = 0; i < ShopItemData.Length; i++){
			if(ShopItemData[i].SHP_ID == _id)
				return ShopItemData[i];
		}
		return null;
	}

	// 以 tab 分隔的表，第一列是欄位名稱
	static List<string[]> ReadRows(string _path){
		List<string[]> rows = new List<string[]>();
		// Stripping '\r' handles Windows line endings. Starting at index 1 skips the header, and
		// blank lines, as after a final newline, add no row.
		string[] lines = Resources.Load<TextAsset>(_path).text.Replace("\r", "").Split('\n');
		for(int i = 1; i < lines.Length; i++){
			if(lines[i].Length > 0)
				rows.Add(lines[i].Split('\t'));
		}
		return rows;
	}

	static T[] ReadTable<T>(string _path) where T : new(){
		// The header is trimmed here because this read does not strip '\r' as ReadRows does.
		string header = Resources.Load<TextAsset>(_path).text.Split('\n')[0].Trim();
		// Header names must match public instance fields of T exactly; an unmatched name gives
		// null, and SetValue on it throws.
		FieldInfo[] fields = Array.ConvertAll(header.Split('\t'), name => typeof(T).GetField(name));
		List<T> table = new List<T>();
		foreach(string[] row in ReadRows(_path)){
			T item = new T();
			for(int c = 0; c < fields.Length; c++){
				// A short row gets empty cells, which int fields cannot parse.
				string cell = c < row.Length ? row[c] : string.Empty;
				fields[c].SetValue(item, fields[c].FieldType == typeof(int) ? (object)int.Parse(cell) : cell);
			}
			table.Add(item);
		}
		return table.ToArray();
	}
}
