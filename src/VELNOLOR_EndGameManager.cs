/*
 * Shows the end-of-game panel with the new score, the stored best score for game 1, 2 or 3, and
 * the double-coin marker. Best scores live in PlayerPrefs, one key per game. The label shows the
 * old best even when the new score replaces it. Update plays a back sound once, on the first key
 * or tap after the panel opens.
 */
using UnityEngine;

public class VELNOLOR_EndGameManager : MonoBehaviour {
	public static VELNOLOR_EndGameManager Share;
	public UILabel mScore;
	public UILabel mBestScore;
	public GameObject doubleCoinObj;

	/// <summary>
	/// Game numbers other than 1–3 read a best of 0 and save nothing.
	/// </summary>
	string saveScoreStr01 = "BestScore_Game01";
	string saveScoreStr02 = "BestScore_Game02";
	string saveScoreStr03 = "BestScore_Game03";

	/// <summary>
	/// Reset on each ShowEndGame call, so the sound plays once each time the panel is shown.
	/// </summary>
	public bool isClickBack = false;
	public AudioClip BackFX;

	public void mAwake()
	{
		Share = this;
		ClosePanel();
	}
	
	public void ShowEndGame(int _newScore, int _gameNum)
	{
		gameObject.SetActive(true);
		isClickBack = false;
		mScore.text = _newScore.ToString();

		int _oldBestScore = 0;
		if (_gameNum == 1)
			_oldBestScore = PlayerPrefs.GetInt(saveScoreStr01, 0);
		else if (_gameNum == 2)
			_oldBestScore = PlayerPrefs.GetInt(saveScoreStr02, 0);
		else if (_gameNum == 3)
			_oldBestScore = PlayerPrefs.GetInt(saveScoreStr03, 0);
		// Example: old best 80, new score 95. The label shows 80 while 95 is stored.
		mBestScore.text = _oldBestScore.ToString();

		if (_newScore > _oldBestScore)
		{
			if (_gameNum == 1)
				PlayerPrefs.SetInt(saveScoreStr01, _newScore);
			else if (_gameNum == 2)
				PlayerPrefs.SetInt(saveScoreStr02, _newScore);
			else if (_gameNum == 3)
				PlayerPrefs.SetInt(saveScoreStr03, _newScore);
		}
		if (VELNOLOR_DataTransfer.Share.isDoubleCoin)
			doubleCoinObj.SetActive(true);
		else 
			doubleCoinObj.SetActive(false);
	}
	
	public void ClosePanel()
	{
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (Input.anyKeyDown && !isClickBack)
		{
			isClickBack = true;
			AudioManager.share.playSoundOneShot(BackFX, 0.4f, 1f, 0.01f, false);
		}
	}
}
