/*
 * Serializable record for one unlocked pet picture, plus a wrapper that stores the whole encoded
 * list as one string.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Data_Illustrator
{
	public int ILL_PetID;
	public int ILL_LifeStage;
	public int ILL_Status;
	public string ILL_Name;
	public DateTime ILL_AchieveTime;
}

[System.Serializable]
public class en_Data_Illustrator
{
	public string en_Illustrator_Str;
}
