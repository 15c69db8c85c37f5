/*
 * Finds vocabulary records in GameDataTable.Share.VocabData by scanning the array in order.
 */
using UnityEngine;
using System.Collections.Generic;

// 處理所有單字相關資訊
public class Vocab : MonoBehaviour {
	// 給日文或英文單字，回傳該單字的資料
	public static dVocab GetVocab(string JAPorENG){
		for (int i = 0; i < GameDataTable.Share.VocabData.Length; i++) {
			if(GameDataTable.Share.VocabData[i].JAP == JAPorENG || GameDataTable.Share.VocabData[i].ENG == JAPorENG){
				return GameDataTable.Share.VocabData[i];
			}
		}
		return null;
	}

	// 給單字類型，回傳所有屬於該類型的單字
	public static List<dVocab> GetSameType(int _typeNum,int _category = 0){
		List<dVocab> tempList = new List<dVocab>();
		for (int i = 0; i < GameDataTable.Share.VocabData.Length; i++) {
			if(_category == 0){
				if(GameDataTable.Share.VocabData[i].TypeNum == _typeNum){
					tempList.Add(GameDataTable.Share.VocabData[i]);
				}
			}else if(GameDataTable.Share.VocabData[i].TypeNum == _typeNum && GameDataTable.Share.VocabData[i].Category == _category){
				tempList.Add(GameDataTable.Share.VocabData[i]);
			}
		}
		return tempList;
	}
}
