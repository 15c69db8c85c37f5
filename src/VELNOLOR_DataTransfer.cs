/*
 * Shared flags and a question string. EndGameManager reads isDoubleCoin to show or hide its
 * double-coin marker.
 */
using UnityEngine;

public class VELNOLOR_DataTransfer : MonoBehaviour {
	public static VELNOLOR_DataTransfer Share;
	public bool mIsVocab;
	public bool mIsHira;
	public string mQuestion;
	public bool isDoubleCoin;
	public bool isDoubleTime;

	public void mAwake()
	{
		Share = this;
	}
}
