/*
 * Plain record for one vocabulary entry: words, meanings and two integer codes.
 */
using UnityEngine;

public class dVocab {
	public string ENG;
	public string JAP;
	public string Meaning_CHI;
	public string Meaning_ENG;
	public int TypeNum;
	public int Category;
}
