/*
 * Plain record for one kana entry, with column and row strings.
 */
using UnityEngine;

public class dWord {
	public string ENG;
	// Hiragana
	public string JAP_H;
	public string CHI_H;
	// Katakana
	public string JAP_K;
	public string CHI_K;
	public string Column;
	public string Row;
}
