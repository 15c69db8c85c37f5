/*
 * Runs one round of the pairing game. Awake copies settings from VELNOLOR_DataTransfer when it
 * exists. Start builds the question pools and deals two Each03Pair cards per entry, and GameStart
 * uncovers the cards and starts the timer. GameEnd runs when the timer's end action fires or the
 * last pair is matched; it adds a bonus and shows the end panel, then QuitGameDelay pays the score
 * out as money and unloads the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Game03Manager : MonoBehaviour {
	public static Game03Manager Share;

	public float mGameMinutes = 1;

	public GameObject readyObj;

	public UIGrid pairGrid;
	public GameObject pairPref;

	public GameObject settingObj;

	public ValueChanging scoreValue;

	public TimeBar timeBar;

	public GameObject ReadyObj;

	public bool mIsVocab;
	public bool mIsHira;
	public string mQuestion;

	List<string> japQuestionPool = new List<string> ();
	List<string> chiQuestionPool = new List<string> (); 

	public AudioClip CorrectSX;
	public AudioClip WrongSX;

	void Awake(){
		Share = this;

		if (VELNOLOR_DataTransfer.Share) {
			mIsVocab = VELNOLOR_DataTransfer.Share.mIsVocab;
			mIsHira = VELNOLOR_DataTransfer.Share.mIsHira;
			mQuestion = VELNOLOR_DataTransfer.Share.mQuestion;
		}

		readyObj.SetActive (true);
	}

	// Use this for initialization
	void Start () {
		timeBar.endAction = new EventDelegate (delegate {
			GameEnd();
		});

		scoreValue.SetUpValue (0);



		int typeNum;

		if (mIsVocab) {
			// The first two characters of mQuestion give the type number, so "03..." gives 3. A
			// shorter or non-numeric prefix throws.
			typeNum = int.Parse (mQuestion.Substring (0, 2));

			// Both pool variables point at the same list here, and the arrays below are separate
			// copies of it.
			japQuestionPool = chiQuestionPool = Question.Pool_Vocab_Type (typeNum);

			//set time
			mGameMinutes = 1;

            string[] tempArr = japQuestionPool.ToArray();
            string[] tempArr2 = chiQuestionPool.ToArray();

            // The two arrays start out identical and get the same swaps, so they keep the same
            // order through all three shuffle passes.
            for (int h = 0; h < 3; h++) {

                for (int i = 0; i < tempArr.Length; i++) {
                    int rnd = UnityEngine.Random.Range(0, tempArr.Length);
                    var temp = tempArr[rnd];
                    tempArr[rnd] = tempArr[i];
                    tempArr[i] = temp;

                    temp = tempArr2[rnd];
                    tempArr2[rnd] = tempArr2[i];
                    tempArr2[i] = temp;
                }
            }

            japQuestionPool = new List<string>(tempArr);
            chiQuestionPool = new List<string>(tempArr2);


            // Keeps at most 10 entries and drops the extra from the front, so 14 entries leave the
            // last 10.
            if (japQuestionPool.Count > 10) {
                japQuestionPool.RemoveRange(0, japQuestionPool.Count - 10);
                chiQuestionPool.RemoveRange(0, chiQuestionPool.Count - 10);
            }

            Each03Pair.TotalPairCount = japQuestionPool.Count;
			Each03Pair.TotalAnsweredCount = 0;

			//info pair panel
			for (int i = 0; i < Each03Pair.TotalPairCount * 2; i++) {

				dVocab tempVocab;
				bool tempIsJap;
				// Each card takes the next entry from a randomly chosen pool and falls back to the
				// other pool once one is empty. After 2×count cards both pools are used up, and
				// each entry sits on one Japanese card and one meaning card.
				if ((UnityEngine.Random.Range (0, 100) % 2 == 0 && japQuestionPool.Count > 0)
					|| chiQuestionPool.Count <= 0) {
					tempVocab = Vocab.GetVocab (japQuestionPool [0]);
					japQuestionPool.RemoveAt (0);
					tempIsJap = true;
				} else {
					tempVocab = Vocab.GetVocab (chiQuestionPool [0]);
					chiQuestionPool.RemoveAt (0);
					tempIsJap = false;
				}

				// Existing grid children are reused before new cards are instantiated from
				// pairPref.
				if (i < pairGrid.transform.childCount) {
					pairGrid.transform.GetChild (i).GetComponent<Each03Pair> ().AssignStart (tempVocab, tempIsJap);
				} else {
					GameObject tempObj = Instantiate (pairPref, pairGrid.transform);

					tempObj.GetComponent<Each03Pair> ().AssignStart (tempVocab, tempIsJap);
				}
			}

		} else {
			if (GameDataTable.Share.ColumnWord.Contains (mQuestion)) {
				japQuestionPool = chiQuestionPool = Question.Pool_SingleWord_Column (mQuestion, mIsHira);
				//set time
				mGameMinutes = 1;
			} else if (GameDataTable.Share.RowWord.Contains (mQuestion)) {
				// Row questions get time by size: 5 entries give 0.5 minutes. If mQuestion is in
				// neither list, the pools stay empty and no cards are dealt.
				japQuestionPool = chiQuestionPool = Question.Pool_SingleWord_Row (mQuestion, mIsHira);
				//set time
				mGameMinutes = 1 * (chiQuestionPool.Count / 10f);
			}


			japQuestionPool = Question.RandomOrder (japQuestionPool);
			chiQuestionPool = Question.RandomOrder (chiQuestionPool);

			Each03Pair.TotalPairCount = japQuestionPool.Count;
			Each03Pair.TotalAnsweredCount = 0;

			//info pair panel
			for (int i = 0; i < Each03Pair.TotalPairCount * 2; i++) {

				dWord tempWord;
				bool tempIsJap;
				if ((UnityEngine.Random.Range (0, 100) % 2 == 0 && japQuestionPool.Count > 0)
					|| chiQuestionPool.Count <= 0) {
					tempWord = Word.GetWord (japQuestionPool [0]);
					japQuestionPool.RemoveAt (0);
					tempIsJap = true;
				} else {
					tempWord = Word.GetWord (chiQuestionPool [0]);
					chiQuestionPool.RemoveAt (0);
					tempIsJap = false;
				}

				if (i < pairGrid.transform.childCount) {
					pairGrid.transform.GetChild (i).GetComponent<Each03Pair> ().AssignStart (tempWord, tempIsJap);
				} else {
					GameObject tempObj = Instantiate (pairPref, pairGrid.transform);

					tempObj.GetComponent<Each03Pair> ().AssignStart (tempWord, tempIsJap);
				}
			}
		}


		// Applied after either branch, so a 1-minute round becomes 2 minutes.
		if (VELNOLOR_DataTransfer.Share && VELNOLOR_DataTransfer.Share.isDoubleTime)
			mGameMinutes = mGameMinutes * 2;

		pairGrid.Reposition ();

	}

	public void GameStart(){
		ReadyObj.SetActive (false);

		for (int i = 0; i < pairGrid.transform.childCount; i++) {
			pairGrid.transform.GetChild (i).GetComponent<Each03Pair> ().GameStart ();
		}

		// The timer runs against a clock deadline of now plus mGameMinutes.
		timeBar.SetUpBar (System.DateTime.Now.AddMinutes (mGameMinutes), mGameMinutes);
	}

	public void Scoring(int _addScore){
		scoreValue.UpdateValue (_addScore);
	}


	public void GameEnd(){
		// The end bonus is 1000 × answered pairs × bar value, so 10 pairs at a bar value of 0.25
		// add 2500.
		Scoring ((int)(1000f * Each03Pair.TotalAnsweredCount * timeBar.mBar.value));

		Debug.Log ("Game is end");

		timeBar.Stop ();

		// Without an end-game panel, the round stops here and the scene isn't unloaded.
		if (!VELNOLOR_EndGameManager.Share)
			return;
		VELNOLOR_EndGameManager.Share.ShowEndGame ((int)scoreValue.finalTarVal, 3);

		StartCoroutine (QuitGameDelay ());
	}

	IEnumerator QuitGameDelay(){
		while (!VELNOLOR_EndGameManager.Share.isClickBack) {
			yield return null;
		}
		// Waits one frame at a time until Back is clicked. Negative scores pay nothing, and the
		// clamp comes before the double-coin doubling.
		int totalMoney = Mathf.Clamp((int)scoreValue.finalTarVal, 0, int.MaxValue);
		if(VELNOLOR_DataTransfer.Share.isDoubleCoin)
			totalMoney *=2;

		PlayerInfo.Share.UpdateMoney (totalMoney);

		VELNOLOR_EndGameManager.Share.ClosePanel ();

		QuitThisScene ();
	}

	//AudioManager
	public void PlayCorrectSX(){
		AudioManager.share.playSoundOneShot (CorrectSX, 0.4f);
	}

	public void PlayWrongSX(){
		AudioManager.share.playSoundOneShot (WrongSX, 0.3f);
	}


	public void OpenSetting(){
		settingObj.SetActive (true);
	}

	public void CloseSetting(){
		settingObj.SetActive (false);
	}

	public void QuitThisScene(){
		if(BGMManager.Share)
			BGMManager.Share.ChangeOutsideBGM();

		// Unloads only the "Game03" scene, asynchronously.
		UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync ("Game03");
	}

	public void Revision(){
		VELNOLOR_RevisionPanel.Share.OpenPanel ();
	}
}
