/*
 * Serializable state of one pet. VELNOLOR_DataSaving stores each pet in PlayerPrefs under a key
 * that ends in its three-digit zero-padded PET_ID.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Data_Pet {
	public int PET_ID;
	public int PET_TypeID;
	public string PET_Name;
	public int PET_LifeStage;
	public int PET_CorrectAnsCount;
	public int PET_ContinCorrectCount;
	public string[] PET_QuestionRecord;
	public string PET_lastQuestion;
	public string PET_lastAns;
	public DateTime PET_AskQuestionTime;
	public DateTime PET_CreateDate;
	public DateTime PET_LastFeedTime;
	public DateTime PET_NoEnergy;
	public bool PET_isAngrying;
}
