/*
 * Runs one whack-a-mole round. Awake collects nine EachGopher components from three rows of three
 * children and copies the chosen settings from VELNOLOR_DataTransfer when it exists. Start builds
 * EachGopher's static pools and the round length, resets the gophers' shared counters, sets up
 * each gopher, and calls GameStart to start the gophers and the time bar. When the bar ends,
 * GameEnd stops every gopher and shows the end panel. After the player clicks back, the score is
 * paid out as money and the scene is unloaded. Gophers call back into Scoring and the sound
 * methods through the static Share.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game01Manager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. EachGopher reaches Scoring, the sound methods and mIsVocab through this
    /// reference.
    /// </summary>
    public static Game01Manager Share;

    public float mGameMinutes = 1f;
    public Transform[] threeRow;
    EachGopher[] eachGopher;
    public GameObject settingObj;

    public ValueChanging scoreValue;
    public TimeBar timeBar;
    public UILabel questionLb;
    public bool mIsVocab;
    public bool mIsHira;
    public string mQuestion;

    public AudioClip CorrectSX, WrongSX;

    private void Awake()
    {
        Share = this;

        // Index k = row × 3 + column, which EachGopher.SetUp turns into a per-row depth. Each row
        // needs at least three children.
        eachGopher = new EachGopher[9];
        int k = 0;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                eachGopher[k] = threeRow[i].GetChild(j).GetComponent<EachGopher>();
                k++;
            }
        }

        if (VELNOLOR_DataTransfer.Share)
        {
            mIsVocab = VELNOLOR_DataTransfer.Share.mIsVocab;
            mIsHira = VELNOLOR_DataTransfer.Share.mIsHira;
            mQuestion = VELNOLOR_DataTransfer.Share.mQuestion;

        }
    }

    void Start()
    {

        timeBar.endAction = new EventDelegate(() =>
        {
            GameEnd();
        });

        scoreValue.SetUpValue(0);

        EachGopher.questionPool.Clear();
        EachGopher.answerPool.Clear();

        // 看是辭彙 或 單字
        if (mIsVocab)
        {
            // The first two characters of mQuestion are parsed as the vocab type number. A shorter
            // or non-numeric string throws here.
            int _type = int.Parse(mQuestion.Substring(0, 2));
            questionLb.text = GameDataTable.GetVocabTypeString(_type);
            EachGopher.questionPool = Question.Pool_Vocab_Type(_type, 0);
            mGameMinutes = 1f;
            // The answer pool merges the type's exception pool with its own items, so question
            // items can also come up as answer-pool draws.
            EachGopher.answerPool = Question.MergePool(Question.Pool_Vocab_AnsException(_type), Question.Pool_Vocab_Type(_type, 0));
        }
        else
        {
            questionLb.text = string.IsNullOrEmpty(mQuestion) ? "首" : mQuestion;

            if (GameDataTable.Share.ColumnWord.Contains(mQuestion))
            {
               
                EachGopher.questionPool = Question.Pool_SingleWord_Column(mQuestion, mIsHira);
                mGameMinutes = 1f;
            }
            else if (GameDataTable.Share.RowWord.Contains(mQuestion))
            {
                EachGopher.questionPool = Question.Pool_SingleWord_Row(mQuestion, mIsHira);
                // Row rounds scale with pool size. Five items gives 1 × 5/10 + 0.1 = 0.6 minutes.
                mGameMinutes = 1f * (EachGopher.questionPool.Count / 10f) + 0.1f;
            }

            EachGopher.answerPool = Question.Pool_SingleWord_Whole(mIsHira);


        }

        if (VELNOLOR_DataTransfer.Share && VELNOLOR_DataTransfer.Share.isDoubleTime)
        {
            mGameMinutes = mGameMinutes * 2f;
        }

        // 宣告數據
        EachGopher.nextCorrTime = 0;
        EachGopher.resetTime = 0;
        EachGopher.continueCorrect = 0;
        EachGopher.activeGopher = 0;


        for (int i = 0; i < eachGopher.Length; i++)
        {


            eachGopher[i].SetUp(i);
        }

        GameStart();
    }

    void GameStart()
    {
        // The first AssignStart sees resetTime 0 and pops at once. That pop raises resetTime to 1,
        // so every other gopher gets a delayed pop.
        int rndGopher = UnityEngine.Random.Range(0, eachGopher.Length);
        eachGopher[rndGopher].AssignStart();

        for (int i = 0; i < eachGopher.Length; i++)
        {
            if (rndGopher == i)
                continue;
            eachGopher[i].AssignStart();
        }

        // The bar ends mGameMinutes from now, which triggers the endAction set in Start.
        timeBar.SetUpBar(DateTime.Now.AddMinutes(mGameMinutes), mGameMinutes);
    }

    public void Scoring(int _addScore)
    {
        scoreValue.UpdateValue(_addScore, 0);
    }

    void GameEnd()
    {
        for (int i = 0; i < eachGopher.Length; i++)
        {
            eachGopher[i].StopTheGame();
        }
        Debug.Log("Game is end");

        if (VELNOLOR_EndGameManager.Share == null)
            return;

        // The score is truncated to int before it is shown.
        VELNOLOR_EndGameManager.Share.ShowEndGame((int)scoreValue.finalTarVal, 1);
        StartCoroutine(QuitGameDelay());





    }

    private IEnumerator QuitGameDelay()
    {
        while (VELNOLOR_EndGameManager.Share.isClickBack == false)
        {
            yield return null;
        }
        VELNOLOR_EndGameManager.Share.ClosePanel();

        // A negative score is clamped to zero before any doubling, so a round never takes money
        // away.
        int totalMoney = Mathf.Clamp((int)scoreValue.finalTarVal, 0, int.MaxValue);

        if (VELNOLOR_DataTransfer.Share.isDoubleCoin)
        {
            totalMoney *= 2;
        }

        PlayerInfo.Share.UpdateMoney(totalMoney, 0f);
        QuitThisScene();
    }

    public void PlayCorrectSX()
    {
        AudioManager.share.playSoundOneShot(CorrectSX, 0.4f, 1, 0.01f);
    }

    public void PlayWrongSX()
    {
        AudioManager.share.playSoundOneShot(WrongSX, 0.3f, 1, 0.01f);
    }

    public void OpenSetting()
    {
        settingObj.SetActive(true);
    }

    public void CloseSetting()
    {
        settingObj.SetActive(false);
    }



    public void QuitThisScene()
    {
        if (BGMManager.Share)
        {
            BGMManager.Share.ChangeOutsideBGM();
        }
        // The scene is unloaded by the name "Game01", which must match the loaded scene.
        SceneManager.UnloadSceneAsync("Game01");

    }

    public void Revision()
    {
        VELNOLOR_RevisionPanel.Share.OpenPanel();
    }
}
