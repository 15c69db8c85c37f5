/*
 * Builds a pet's multiple-choice question and converts answer sets to and from text.
 * QuestionAndAnswer draws a right answer from a kana column or a vocabulary type, skipping the
 * pet's question record and its last question. It then draws TotalPetChoice - 1 distinct
 * distractors from a pool that widens with life stage, shuffles them with the answer and encodes
 * the set. Saved wrong answers are repeated inside both pools so they come up more often. Each
 * string Pool_ helper and the string MergePool reassign the static tempPool to a new list and
 * return it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class Question : MonoBehaviour {
	static List<string> tempPool;
	public static string QuestionAndAnswer(Data_Pet _petData,Info_Pet _petInfo){
		tempPool = new List<string>();
		List<string> wrongPool = new List<string>();
		List<string> tempWrongPool = new List<string>();

		string rightAns = string.Empty;
		string strAns = string.Empty;
		int rnd;

		// Types up to 30 are kana questions: the last digit picks the ColumnWord entry and types
		// up to 10 use hiragana, e.g. 13 gives ColumnWord[2] in katakana.
		if (_petInfo.IPET_QuestionType <= 30) {// 假名題目
			string _column = GameDataTable.Share.ColumnWord [(_petInfo.IPET_QuestionType % 10) - 1];
			bool _isH = _petInfo.IPET_QuestionType <= 10 ;

			tempPool = Pool_SingleWord_Column (_column, _isH);

			// Kana already in the pet's question record are taken out so they are not asked again.
			if(_petData.PET_QuestionRecord != null){
				for (int i = 0; i < _petData.PET_QuestionRecord.Length; i++) {
					tempPool.Remove(_petData.PET_QuestionRecord[i]);
				}
			}

			// Once the record has used up the column, the pool is rebuilt and each saved wrong
			// answer in it is added three more times; with five kana and one wrong kana, that kana
			// is 4 of 8 entries.
			if(tempPool.Count <= 0){
				tempPool = Pool_SingleWord_Column (_column, _isH);
				// 將錯誤紀錄題目(加權)
				List<string> tempWrongW = new List<string>(VELNOLOR_DataSaving.Share.WrongAnsRecord);
				for (int i = 0; i < tempWrongW.Count; i++) {
					if(tempPool.Contains(tempWrongW[i])){
						tempPool.Add(tempWrongW[i]);
						tempPool.Add(tempWrongW[i]);
						tempPool.Add(tempWrongW[i]);
					}
				}
			}
			// Redraws until the answer differs from the pet's last question; after ten million
			// tries it logs the pool and returns null.
			rightAns = tempPool[Random.Range(0,tempPool.Count)];
			int tempIndex = 0;
			while(rightAns == _petData.PET_lastQuestion){
				rightAns = tempPool[Random.Range(0,tempPool.Count)];
				tempIndex++;
				if(tempIndex > 10000000){
					for (int i = 0; i < tempPool.Count; i++) {
						Debug.Log(_petData.PET_lastQuestion + " :: " + tempPool.ToCSV(","));
					}
					return null;
				}
			}

			// Stage 0 takes distractors from the same column, stage 1 adds the answer's row, and
			// later stages take every kana in the answer's script.
			if(_petData.PET_LifeStage == 0){// 寶寶期
				tempWrongPool = Pool_SingleWord_Column (_column, _isH);
			}else if(_petData.PET_LifeStage == 1){// 小孩子與孩子
				tempWrongPool = MergePool(Pool_SingleWord_Column (_column, _isH),Pool_SingleWord_Row(rightAns));
			}else{// 成人
				tempWrongPool = Pool_SingleWord_Whole(Word.isHira(rightAns));
			}

			// The right answer goes first into the choice list and leaves the distractor pool.
			wrongPool.Add(rightAns);
			tempWrongPool.Remove(rightAns);
			//將錯誤紀錄題目
			if(VELNOLOR_DataSaving.Share.WrongAnsRecord.Count > 0){
				tempPool = new List<string>(VELNOLOR_DataSaving.Share.WrongAnsRecord);
				for (int i = 0; i < tempPool.Count; i++) {
					if(tempWrongPool.Contains(tempPool[i])){
						tempWrongPool.Add(tempPool[i]);
					}
				}
			}

			// Draws distinct distractors, redrawing any already chosen, so the pool needs at least
			// TotalPetChoice - 1 distinct entries besides the answer for this loop to finish.
			for (int i = 0; i < GameDataTable.TotalPetChoice - 1; i++) {
				rnd = Random.Range(0,tempWrongPool.Count);
				while(wrongPool.Contains(tempWrongPool[rnd])){
					rnd = Random.Range(0,tempWrongPool.Count);
				}
				wrongPool.Add(tempWrongPool[rnd]);
				tempWrongPool.RemoveAt(rnd);
			}
			// Shuffling moves the right answer out of the first slot.
			wrongPool = RandomOrder(wrongPool);

			Data_Ans[] tempAnsSet = new Data_Ans[GameDataTable.TotalPetChoice];
			for (int i = 0; i < tempAnsSet.Length; i++) {
				tempAnsSet[i] = new Data_Ans();
				tempAnsSet[i].Answer = wrongPool[i];
			}

			// The final result is rightAns, then "~", then the choices as answer:status pairs
			// joined by commas.
			strAns = ConvertAnswerToString(tempAnsSet);
		}else{// 單字題目
			// The first two decimal digits give the type and the third the category, e.g. 123
			// gives type 12, category 3; fewer than three digits throws.
			int type = int.Parse(_petInfo.IPET_QuestionType.ToString().Substring(0,2));
			int category = int.Parse(_petInfo.IPET_QuestionType.ToString().Substring(2,1));
			tempPool = Pool_Vocab_Type(type, category);

			// Same exclusion, refill and weighting as the kana branch, over vocabulary.
			if(_petData.PET_QuestionRecord != null){
				for (int i = 0; i < _petData.PET_QuestionRecord.Length; i++) {
					tempPool.Remove(_petData.PET_QuestionRecord[i]);
				}
			}

			if(tempPool.Count <= 0){
				tempPool = Pool_Vocab_Type(type, category);
				// 將錯誤紀錄題目(加權)
				List<string> tempWrongW = new List<string>(VELNOLOR_DataSaving.Share.WrongAnsRecord);
				for (int i = 0; i < tempWrongW.Count; i++) {
					if(tempPool.Contains(tempWrongW[i])){
						tempPool.Add(tempWrongW[i]);
						tempPool.Add(tempWrongW[i]);
						tempPool.Add(tempWrongW[i]);
					}
				}
			}

			rightAns = tempPool[Random.Range(0,tempPool.Count)];
			int tempIndex = 0;
			while(rightAns == _petData.PET_lastQuestion){
				rightAns = tempPool[Random.Range(0,tempPool.Count)];
				tempIndex++;
				if(tempIndex > 10000000){
					for (int i = 0; i < tempPool.Count; i++) {
						Debug.Log(_petData.PET_lastQuestion + " :: " + tempPool.ToCSV(","));
					}
					return null;
				}
			}

			// Stage 0 uses the same type and category, stage 1 the whole type, later stages all
			// vocabulary.
			if(_petData.PET_LifeStage == 0){// 寶寶期
				tempWrongPool = Pool_Vocab_Type(type, category);
			}else if(_petData.PET_LifeStage == 1){// 小孩子與孩子
				tempWrongPool = Pool_Vocab_Type(type, 0);
			}else{// 成人
				tempWrongPool = Pool_Vocab_Whole();
			}

			wrongPool.Add(rightAns);
			tempWrongPool.Remove(rightAns);

			//將錯誤紀錄題目
			if(VELNOLOR_DataSaving.Share.WrongAnsRecord.Count > 0){
				tempPool = new List<string>(VELNOLOR_DataSaving.Share.WrongAnsRecord);
				for (int i = 0; i < tempPool.Count; i++) {
					if(tempWrongPool.Contains(tempPool[i])){
						tempWrongPool.Add(tempPool[i]);
					}
				}
			}
			for (int i = 0; i < GameDataTable.TotalPetChoice - 1; i++) {
				rnd = Random.Range(0,tempWrongPool.Count);
				while(wrongPool.Contains(tempWrongPool[rnd])){
					rnd = Random.Range(0,tempWrongPool.Count);
				}
				wrongPool.Add(tempWrongPool[rnd]);
				tempWrongPool.RemoveAt(rnd);
			}
			wrongPool = RandomOrder(wrongPool);

			Data_Ans[] tempAnsSet = new Data_Ans[GameDataTable.TotalPetChoice];
			for (int i = 0; i < tempAnsSet.Length; i++) {
				tempAnsSet[i] = new Data_Ans();
				tempAnsSet[i].Answer = wrongPool[i];
			}

			strAns = ConvertAnswerToString(tempAnsSet);
		}

		return rightAns + "~" + strAns;
	}
	/// <summary>
	/// Reverses ConvertAnswerToString: "か:0,き:2" gives two answers, the second with Status 2; an
	/// entry without a colon stays as created, and a non-numeric status throws.
	/// </summary>
	public static Data_Ans[] ConvertStringToAnswer(string _ans){
		string[] tempAns = _ans.Split(',');
		string[] tempStr;

		Data_Ans[] tempArr = new Data_Ans[tempAns.Length];

		for (int i = 0; i < tempArr.Length; i++) {
			tempArr[i] = new Data_Ans();
			tempStr = tempAns[i].Split(':');
			if(tempStr.Length > 1){
				tempArr[i].Answer = tempStr[0];
				tempArr[i].Status = int.Parse(tempStr[1]);
			}
		}

		return tempArr;
	}
	/// <summary>
	/// Writes answer:status pairs joined by commas, so answers must not contain ',' or ':'.
	/// </summary>
	public static string ConvertAnswerToString(Data_Ans[] tempAns){
		StringBuilder _sb = new StringBuilder ();
		for (int i = 0; i < tempAns.Length; i++) {
			_sb.Append(tempAns[i].Answer + ":" + tempAns[i].Status);
			if(i < tempAns.Length - 1){
				_sb.Append(",");
			}
		}
		return _sb.ToString ();
	}
	// 依欄位ID回傳假名池
	public static List<string> Pool_SingleWord_Column(string _column,bool _isH){
		// The column name is lowercased before an exact compare, so table Column values must be
		// lowercase to match.
		_column = _column.ToLower ();
		tempPool = new List<string> ();
		for (int i = 0; i < GameDataTable.Share.WordData.Length; i++) {
			if(GameDataTable.Share.WordData[i].Column == _column){
				if(_isH){
					tempPool.Add(GameDataTable.Share.WordData[i].JAP_H);
				}else{
					tempPool.Add(GameDataTable.Share.WordData[i].JAP_K);
				}
			}
		}
		return tempPool;
	}
	/// <summary>
	/// Uses the given kana's own column and script; an unknown kana makes GetWord return null and
	/// throws here.
	/// </summary>
	public static List<string> Pool_SingleWord_Column(string _singleWord){
		dWord tempWord = Word.GetWord (_singleWord);
		bool _isH = Word.isHira (_singleWord);
		tempPool = new List<string> ();
		for (int i = 0; i < GameDataTable.Share.WordData.Length; i++) {
			if(GameDataTable.Share.WordData[i].Column == tempWord.Column){
				if(_isH){
					tempPool.Add(GameDataTable.Share.WordData[i].JAP_H);
				}else{
					tempPool.Add(GameDataTable.Share.WordData[i].JAP_K);
				}
			}
		}
		return tempPool;
	}
	// 依橫列ID回傳假名池
	public static List<string> Pool_SingleWord_Row(string _row,bool _isH){
		// Lowercased the same way as the column lookup.
		_row = _row.ToLower ();
		tempPool = new List<string> ();
		for (int i = 0; i < GameDataTable.Share.WordData.Length; i++) {
			if(GameDataTable.Share.WordData[i].Row == _row){
				if(_isH){
					tempPool.Add(GameDataTable.Share.WordData[i].JAP_H);
				}else{
					tempPool.Add(GameDataTable.Share.WordData[i].JAP_K);
				}
			}
		}
		return tempPool;
	}
	/// <summary>
	/// Row of the given kana in its own script; the stage 1 kana distractors use this.
	/// </summary>
	public static List<string> Pool_SingleWord_Row(string _singleWord){
		dWord tempWord = Word.GetWord (_singleWord);
		bool _isH = Word.isHira (_singleWord);

		tempPool = new List<string> ();
		for (int i = 0; i < GameDataTable.Share.WordData.Length; i++) {
			if(GameDataTable.Share.WordData[i].Row == tempWord.Row){
				if(_isH){
					tempPool.Add(GameDataTable.Share.WordData[i].JAP_H);
				}else{
					tempPool.Add(GameDataTable.Share.WordData[i].JAP_K);
				}
			}
		}
		return tempPool;
	}
	// 回傳假名全部池
	public static List<string> Pool_SingleWord_Whole(bool _isHira){
		tempPool = new List<string> ();
		for (int i = 0; i < GameDataTable.Share.WordData.Length; i++) {
			if(_isHira){
				tempPool.Add(GameDataTable.Share.WordData[i].JAP_H);
			}else{
				tempPool.Add(GameDataTable.Share.WordData[i].JAP_K);
			}
		}
		return tempPool;
	}
	// 回傳假名全部池(平、片)
	public static List<string> Pool_SingleWord_Whole(){
		tempPool = new List<string> ();
		for (int i = 0; i < GameDataTable.Share.WordData.Length; i++) {
			tempPool.Add(GameDataTable.Share.WordData[i].JAP_H);
			tempPool.Add(GameDataTable.Share.WordData[i].JAP_K);
		}
		return tempPool;
	}
	// 依類別回傳單字池
	public static List<string> Pool_Vocab_Type(int _type,int _category = 0){
		tempPool = new List<string> ();
		List<dVocab> tempVocab = Vocab.GetSameType (_type, _category);
		for (int i = 0; i < tempVocab.Count; i++) {
			tempPool.Add(tempVocab[i].JAP);
		}
		return tempPool;
	}
	// 回傳單字全部池
	public static List<string> Pool_Vocab_Whole(){
		tempPool = new List<string> ();
		List<dVocab> tempVocab = new List<dVocab>(GameDataTable.Share.VocabData);
		for (int i = 0; i < tempVocab.Count; i++) {
			tempPool.Add(tempVocab[i].JAP);
		}
		return tempPool;
	}
	// 回傳除外類別後的單字池
	public static List<string> Pool_Vocab_AnsException(int _exceptType){
		tempPool = new List<string> ();
		List<dVocab> tempVocab = new List<dVocab>(GameDataTable.Share.VocabData);
		for (int i = 0; i < tempVocab.Count; i++) {
			if(tempVocab[i].TypeNum != _exceptType){
				tempPool.Add(tempVocab[i].JAP);
			}
		}
		return tempPool;
	}

	// 將兩個 List<string> 合併(避免重複)
	public static List<string> MergePool(List<string> _pool_A,List<string> _pool_B){
		tempPool = new List<string> (_pool_A);
		for (int i = 0; i < _pool_B.Count; i++) {
			if(!tempPool.Contains(_pool_B[i])){
				tempPool.Add(_pool_B[i]);
			}
		}
		return tempPool;
	}
	// 將兩個 List<dWord> 合併(避免重複)
	public static List<dWord> MergePool(List<dWord> _pool_A,List<dWord> _pool_B){
		List<dWord> tempWord = new List<dWord> (_pool_A);
		for (int i = 0; i < _pool_B.Count; i++) {
			if(!tempWord.Contains(_pool_B[i])){
				tempWord.Add(_pool_B[i]);
			}
		}
		return tempWord;
	}
	// 將兩個 List<dVocab> 合併(避免重複)
	public static List<dVocab> MergePool(List<dVocab> _pool_A,List<dVocab> _pool_B){
		List<dVocab> tempWord = new List<dVocab> (_pool_A);
		for (int i = 0; i < _pool_B.Count; i++) {
			if(!tempWord.Contains(_pool_B[i])){
				tempWord.Add(_pool_B[i]);
			}
		}
		return tempWord;
	}

	// 隨機排序
	public static List<string> RandomOrder(List<string> _list){
		string[] tempStr = _list.ToArray ();
		string tempS = string.Empty;
		int rnd;

		for (int j = 0; j < 3; j++) {
			for (int i = 0; i < tempStr.Length; i++) {
				rnd = Random.Range (0, tempStr.Length);
				tempS = tempStr [rnd];
				tempStr [rnd] = tempStr [i];
				tempStr [i] = tempS;
			}
		}
		return new List<string> (tempStr);
	}
	/// <summary>
	/// Same shuffle for records.
	/// </summary>
	public static List<dWord> RandomOrder(List<dWord> _list){
		dWord[] tempWord = _list.ToArray ();
		dWord tempW;
		int rnd;
		
		for (int j = 0; j < 3; j++) {
			for (int i = 0; i < tempWord.Length; i++) {
				rnd = Random.Range (0, tempWord.Length);
				tempW = tempWord [rnd];
				tempWord [rnd] = tempWord [i];
				tempWord [i] = tempW;
			}
		}
		return new List<dWord> (tempWord);
	}
	public static List<dVocab> RandomOrder(List<dVocab> _list){
		dVocab[] tempVocab = _list.ToArray ();
		dVocab tempV;
		int rnd;
		
		for (int j = 0; j < 3; j++) {
			for (int i = 0; i < tempVocab.Length; i++) {
				rnd = Random.Range (0, tempVocab.Length);
				tempV = tempVocab [rnd];
				tempVocab [rnd] = tempVocab [i];
				tempVocab [i] = tempV;
			}
		}
		return new List<dVocab> (tempVocab);
	}


}
