/*
 * Finds kana records in GameDataTable.Share.WordData, each holding a hiragana and a katakana form,
 * by form, column or row, using linear scans in table order.
 */
using UnityEngine;
using System.Collections.Generic;

// 處理所有假名相關資訊
public class Word : MonoBehaviour {
	// 給平假/片假，回傳對應的單字
	public static dWord GetWord(string JAP){
		for (int i = 0; i < GameDataTable.Share.WordData.Length; i++) {
			if(GameDataTable.Share.WordData[i].JAP_H == JAP){
				return GameDataTable.Share.WordData[i];
			}
			if(GameDataTable.Share.WordData[i].JAP_K == JAP){
				return GameDataTable.Share.WordData[i];
			}
		}
		return null;
	}
	// 給平假/片假判斷
	public static bool isHira(string JAP){
		for (int i = 0; i < GameDataTable.Share.WordData.Length; i++) {
			if(GameDataTable.Share.WordData[i].JAP_H == JAP){
				return true;
			}
			if(GameDataTable.Share.WordData[i].JAP_K == JAP){
				return false;
			}
		}
		return false;
	}

	// 依據該單字回傳所有與該單字屬於同一列
	public static List<dWord> GetSameColumn(string _column){
		List<dWord> tempList = new List<dWord>();
		for (int i = 0; i < GameDataTable.Share.WordData.Length; i++) {
			if(GameDataTable.Share.WordData[i].Column == _column){
				tempList.Add(GameDataTable.Share.WordData[i]);
			}
		}
		return tempList;
	}
	// 依據橫列回傳所有屬於同一橫列的假名
	public static List<dWord> GetSameRow(string _row){
		List<dWord> tempList = new List<dWord>();
		for (int i = 0; i < GameDataTable.Share.WordData.Length; i++) {
			if(GameDataTable.Share.WordData[i].Row == _row){
				tempList.Add(GameDataTable.Share.WordData[i]);
			}
		}
		return tempList;
	}

}
