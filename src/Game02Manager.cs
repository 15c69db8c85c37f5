/*
 * Runs a timed quiz scene in which each question is drawn from a pool of string keys for single
 * kana words or vocabulary, and the player answers by picking one of four options. Awake copies
 * the mode and selection from the shared transfer object, Start builds and shuffles the pool, and
 * NewQuestion builds the options that the child Each02Ans components receive through
 * AnsweredOneQuestion. A correct answer scores by streak and speed and drops the head key. A wrong
 * answer costs points, appends the key again so it returns later, and records the item as a source
 * of future distractors. When the pool runs out, GameEnd adds a time bonus, shows the end panel
 * and, after the back click, pays the score out as money and unloads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Diagnostics;
using System.Linq;
using Debug = UnityEngine.Debug;

public class Game02Manager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest instance, so a second instance would replace it.
    /// </summary>
    public static Game02Manager Share;

    public GameObject settingObj;
    public ValueChanging scoreValue;
    public Transform ansTrans;

    /// <summary>
    /// Filled in Start from the children of ansTrans in child order; NewQuestion gives each child
    /// one entry of a four-item option list, so there must be at most four children.
    /// </summary>
    private Each02Ans[] each02Ans;

    public UILabel questionLb;
    public UILabel remainLb;

    /// <summary>
    /// The fish tween runs from PrePos to MidPos when a question arrives, and from MidPos to
    /// PostPos after a correct word answer.
    /// </summary>
    public TweenPosition mTwnPos;
    public Vector3 PrePos;
    public Vector3 MidPos;
    public Vector3 PostPos;

    public bool mIsVocab;
    public bool mIsHira;
    public string mSelectedQuestion;
    public dVocab mQuesVocab;
    public dWord mQuesWord;


    /// <summary>
    /// 0 or 1, picked per question; it selects which field GetTypeWordString puts in questionLb.
    /// </summary>
    public int questionType;
    public int mTypeNum;

    public AudioClip CorrectSX;
    public AudioClip WrongSX;

    /// <summary>
    /// String keys of the questions still to ask; index 0 is the current question, and a wrong
    /// answer appends its key again.
    /// </summary>
    private List<string> questionPool = new List<string>();

    private List<dVocab> answerPool_Vocab = new List<dVocab>();
    /// <summary>
    /// Every missed question is appended, repeats included, which is why NewQuestion counts
    /// distinct entries before drawing from it.
    /// </summary>
    private List<dVocab> askedWrongPool_Vocab = new List<dVocab>();

    private List<dWord> answerPool_Word = new List<dWord>();
    private List<dWord> askedWrongPool_Word = new List<dWord>();

    private Stopwatch mStopWatch;
    private Stopwatch mFullGameStopWatch;
    /// <summary>
    /// Correct answers in a row; any wrong answer resets it to zero, and it multiplies the speed
    /// part of the correct-answer score.
    /// </summary>
    private int continueCorrect;

    /// <summary>
    /// True while the fish is coming in and false after it is sent out; FishFinishAction reads it
    /// to choose what to do next.
    /// </summary>
    private bool fishCome;

    void Awake()
    {
        Share = this;

        // Without the transfer object, the inspector values of these three fields are kept.
        if (VELNOLOR_DataTransfer.Share)
        {

            mIsVocab = VELNOLOR_DataTransfer.Share.mIsVocab;
            mIsHira = VELNOLOR_DataTransfer.Share.mIsHira;
            mSelectedQuestion = VELNOLOR_DataTransfer.Share.mQuestion;
        }
    }

    void Start()
    {
        scoreValue.SetUpValue(0);

        each02Ans = new Each02Ans[ansTrans.childCount];
        for (int i = 0; i < ansTrans.childCount; i++) {
            each02Ans[i] = ansTrans.GetChild(i).GetComponent<Each02Ans>();
        }

        if (mIsVocab)
        {
            // The first two characters of the selection are the vocab type number, so "05…" gives
            // 5; int.Parse throws if they are not digits.
            mTypeNum = int.Parse(mSelectedQuestion.Substring(0, 2));
            questionPool = Question.Pool_Vocab_Type(mTypeNum);

            questionPool = Question.RandomOrder(questionPool);

            // Keeps only the last ten of the shuffled list, so with 14 entries the first 4 are
            // removed; word mode has no such cap.
            if (questionPool.Count > 10)
                questionPool.RemoveRange(0, questionPool.Count - 10);

        }
        else
        {
            // A selection found in neither table leaves the pool as the empty list it was created
            // with.
            if (GameDataTable.Share.ColumnWord.Contains(mSelectedQuestion))
                questionPool = Question.Pool_SingleWord_Column(mSelectedQuestion, mIsHira);
            else if (GameDataTable.Share.RowWord.Contains(mSelectedQuestion))
                questionPool = Question.Pool_SingleWord_Row(mSelectedQuestion, mIsHira);

            questionPool = Question.RandomOrder(questionPool);
        }

        GameStart();
    }

    private void GameStart()
    {
        NewQuestion();

        // Full Game Timer
        mFullGameStopWatch = new Stopwatch();
        mFullGameStopWatch.Start();
    }


    private void NewQuestion()
    {
        // The label is set before the empty check, so it reads 0 on the final call.
        remainLb.text = "剩「魚」數: " + questionPool.Count;

        if (questionPool.Count <= 0)
        {
            GameEnd();
            return;
        }

        // The fish comes in for every question in both modes, and the question label stays hidden
        // until FishFinishAction sees fishCome set.
        FishComeMoving();

        if (mIsVocab)
        {
            mQuesVocab = Vocab.GetVocab(questionPool[0]);
            answerPool_Vocab = Vocab.GetSameType(mTypeNum);

            List<dVocab> ansRndObj = new List<dVocab>();

            // Put Right Answer into a list
            ansRndObj.Add(mQuesVocab);

            // 0 OR 1
            int addWrongNum = Random.Range(0, 2);

            // Get total three Answer
            for (int i = 0; i < 3; i++)
            {

                dVocab nextAns;

                // A missed item is used at most once per question, and only under three
                // conditions: addWrongNum is 1, this is the first slot, and at least three
                // distinct missed items exist. That last condition lets the retry loop find one
                // not already listed.
                if (i < askedWrongPool_Vocab.Count && i < addWrongNum && askedWrongPool_Vocab.Distinct().Count() > 2)
                {
                    nextAns = askedWrongPool_Vocab[Random.Range(0, askedWrongPool_Vocab.Count)];

                    while (ansRndObj.Contains(nextAns))
                        nextAns = askedWrongPool_Vocab[Random.Range(0, askedWrongPool_Vocab.Count)];
                }
                else
                {
                    // This retry loop ends only if the same-type pool holds at least four distinct
                    // entries, counting the right answer.
                    nextAns = answerPool_Vocab[Random.Range(0, answerPool_Vocab.Count)];

                    while (ansRndObj.Contains(nextAns))
                        nextAns = answerPool_Vocab[Random.Range(0, answerPool_Vocab.Count)];
                }
                ansRndObj.Add(nextAns);
            }

            questionType = Random.Range(0, 2);

            questionLb.text = GetTypeWordString(mQuesVocab, questionType);

            // The answer type is the opposite value: questionType 0 gives 1, and 1 gives 0.
            Each02Ans.theAnsType = (questionType == 1) ? 0 : 1;

            // The right answer was added first, so shuffling puts it in a random slot.
            ansRndObj = Question.RandomOrder(ansRndObj);

            for (int i = 0; i < each02Ans.Length; i++)
            {
                each02Ans[i].AssignStart(ansRndObj[i]);
            }
        }
        else
        {
            // Get the Question and Answer
            mQuesWord = Word.GetWord(questionPool[0]);
            // Distractors come from the words that share the question word's row or column; the
            // merged pool needs at least four distinct words, or the retry loop below never ends.
            answerPool_Word = Question.MergePool(Word.GetSameRow(mQuesWord.Row), Word.GetSameColumn(mQuesWord.Column));

            List<dWord> ansRndObj = new List<dWord>();

            // Put Right Answer into a list
            ansRndObj.Add(mQuesWord);

            // 0 OR 1
            int addWrongNum = Random.Range(0, 2);

            // Get total three Answer
            for (int i = 0; i < 3; i++)
            {
                dWord nextAns;

                if (i < askedWrongPool_Word.Count && i < addWrongNum && askedWrongPool_Word.Distinct().Count() > 2)
                {
                    nextAns = askedWrongPool_Word[Random.Range(0, askedWrongPool_Word.Count)];

                    while (ansRndObj.Contains(nextAns))
                        nextAns = askedWrongPool_Word[Random.Range(0, askedWrongPool_Word.Count)];
                }
                else
                {
                    nextAns = answerPool_Word[Random.Range(0, answerPool_Word.Count)];

                    while (ansRndObj.Contains(nextAns))
                        nextAns = answerPool_Word[Random.Range(0, answerPool_Word.Count)];
                }
                ansRndObj.Add(nextAns);
            }

            questionType = Random.Range(0, 2);

            questionLb.text = GetTypeWordString(mQuesWord, questionType);

            // Random.Range(0, 2) yields only 0 or 1, so rerolling until it differs from
            // questionType ends on the opposite value, as in the vocab branch; type 2 is never
            // picked.
            Each02Ans.theAnsType = Random.Range(0, 2);

            while (Each02Ans.theAnsType == questionType)
                Each02Ans.theAnsType = Random.Range(0, 2);

            ansRndObj = Question.RandomOrder(ansRndObj);

            for (int i = 0; i < each02Ans.Length; i++)
            {
                each02Ans[i].AssignStart(ansRndObj[i]);
            }
        }
        // A fresh stopwatch for each question; both answer handlers score from its elapsed time.
        mStopWatch = new Stopwatch();
        mStopWatch.Start();
    }

    public void AnsweredOneQuestion(dWord _ans)
    {
        // On a correct answer, the colliders on all options are switched off, so no second answer
        // can come in while the fish leaves.
        if (_ans == mQuesWord)
        {
            for (int i = 0; i < each02Ans.Length; i++)
            {
                each02Ans[i].mCol.enabled = false;
            }

            continueCorrect++;

            mStopWatch.Stop();

            questionPool.RemoveAt(0);
            // The score is 2500 plus 150 × streak × the unused part of six seconds; a third
            // straight correct answer after 2 s gives 2500 + 150 × 3 × 4 = 4300, and after 6 s
            // only 2500.
            scoreValue.UpdateValue(2500 + (int)((150f * continueCorrect) * Mathf.Clamp(6f - (float)mStopWatch.Elapsed.TotalSeconds, 0, 6)));

            // The next question is not started here; FishLeaveMoving clears fishCome, so the next
            // FishFinishAction call starts it.
            FishLeaveMoving();

            PlayCorrectSX();
        }
        else
        {
            continueCorrect = 0;
            // The head key stays in place, so the same question stays current with its stopwatch
            // still running, and the appended copy asks it again later.
            askedWrongPool_Word.Add(mQuesWord);

            questionPool.Add((mIsHira) ? mQuesWord.JAP_H : mQuesWord.JAP_K);
            // Faster wrong answers cost more: after 1 s the penalty is 800 + 100 × 5 = 1300, and
            // after 6 s or more it is 800.
            scoreValue.UpdateValue(-(800 + (int)(100f * Mathf.Clamp(6f - (float)mStopWatch.Elapsed.TotalSeconds, 0, 6))));

            PlayWrongSX();
        }
    }

    public void AnsweredOneQuestion(dVocab _ans)
    {
        if (_ans == mQuesVocab)
        {
            for (int i = 0; i < each02Ans.Length; i++)
            {
                each02Ans[i].mCol.enabled = false;
            }

            continueCorrect++;

            mStopWatch.Stop();

            questionPool.RemoveAt(0);

            scoreValue.UpdateValue(2500 + (int)((150f * continueCorrect) * Mathf.Clamp(6f - (float)mStopWatch.Elapsed.TotalSeconds, 0, 6)));
            // Vocab mode skips the fish leave tween and starts the next question by name after one
            // second.
            Invoke("NewQuestion", 1f);

            PlayCorrectSX();
        }
        else
        {
            continueCorrect = 0;
            askedWrongPool_Vocab.Add(mQuesVocab);

            // JAP is appended, and it is passed to Vocab.GetVocab when it reaches the head of the
            // pool.
            questionPool.Add(mQuesVocab.JAP);
            scoreValue.UpdateValue(-(800 + (int)(100f * Mathf.Clamp(6f - (float)mStopWatch.Elapsed.TotalSeconds, 0, 6))));

            PlayWrongSX();
        }
    }

    private void GameEnd()
    {
        mFullGameStopWatch.Stop();

        Debug.Log(mFullGameStopWatch.Elapsed.TotalSeconds);
        Debug.Log((int)(750f * Mathf.Clamp(45f - (float)mFullGameStopWatch.Elapsed.TotalSeconds, 0, 45)));

        // Time bonus of 750 per second left out of 45; a 30 s game adds 750 × 15 = 11250, and 45 s
        // or more adds nothing.
        scoreValue.UpdateValue((int)(750f * Mathf.Clamp(45f - (float)mFullGameStopWatch.Elapsed.TotalSeconds, 0, 45)));

        Debug.Log("Game is end");

        // End Page
        if (VELNOLOR_EndGameManager.Share)
        {
            VELNOLOR_EndGameManager.Share.ShowEndGame((int)scoreValue.finalTarVal, 2);
            StartCoroutine(QuitGameDelay());
        }
    }

    IEnumerator QuitGameDelay()
    {
        // Polls once per frame until the end panel reports the back click.
        while (!VELNOLOR_EndGameManager.Share.isClickBack)
        {
            yield return null;
        }
        VELNOLOR_EndGameManager.Share.ClosePanel();

        // Negative totals pay nothing, and the double-coin flag on the transfer object doubles the
        // payout.
        int totalMoney = Mathf.Clamp((int)scoreValue.finalTarVal, 0 , int.MaxValue);

        if (VELNOLOR_DataTransfer.Share.isDoubleCoin ) totalMoney *= 2;
        PlayerInfo.Share.UpdateMoney(totalMoney);

        QuitThisScene();
    }

    private void FishComeMoving()
    {
        // Set before the tween starts, so FishFinishAction shows the question label on arrival
        // instead of advancing.
        fishCome = true;

        questionLb.gameObject.SetActive(false);

        mTwnPos.from = PrePos;
        mTwnPos.to = MidPos;
        mTwnPos.delay = 0f;
        mTwnPos.ResetToBeginning();
        mTwnPos.PlayForward();
    }

    private void FishLeaveMoving()
    {
        fishCome = false;

        mTwnPos.from = MidPos;
        mTwnPos.to = PostPos;
        // Waits one second before moving off, so the old question stays in view until then.
        mTwnPos.delay = 1f;
        mTwnPos.ResetToBeginning();
        mTwnPos.PlayForward();
    }

    /// <summary>
    /// On arrival (fishCome true) it shows the question; after leaving (false) it calls
    /// NewQuestion, which brings the fish in again.
    /// </summary>
    public void FishFinishAction()
    {
        if (fishCome)
        {
            Debug.Log("YES");
            questionLb.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("NO");
            NewQuestion();
        }
    }

    public void PlayCorrectSX()
    {
        AudioManager.share.playSoundOneShot(CorrectSX, 0.4f, 1f, 0.01f);
    }

    public void PlayWrongSX()
    {
        AudioManager.share.playSoundOneShot(WrongSX, 0.3f, 1f, 0.01f);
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
            BGMManager.Share.ChangeOutsideBGM();

        // BGM is switched first when a BGM manager exists, then only the Game02 scene is unloaded,
        // asynchronously.
        SceneManager.UnloadSceneAsync("Game02");
    }

    public void Revision()
    {
        VELNOLOR_RevisionPanel.Share.OpenPanel();
    }

    /// <summary>
    /// Type 0 gives the kana form chosen by mIsHira, 1 the English text, and 2 the Chinese text in
    /// the matching kana variant; any other type gives an empty string.
    /// </summary>
    public string GetTypeWordString(dWord _word, int _type)
    {
        if (_type == 0)
            return (mIsHira) ? _word.JAP_H : _word.JAP_K;
        else if (_type == 1)
            return _word.ENG;
        else if (_type == 2)
            return (mIsHira) ? _word.CHI_H : _word.CHI_K;
        
        return string.Empty;
    }

    /// <summary>
    /// Type 0 gives the Japanese text and 1 the meaning in English or Chinese per
    /// GameDataTable.isEnglish; other types give an empty string.
    /// </summary>
    public string GetTypeWordString(dVocab _vocab, int _type)
    {
        if (_type == 0)
            return _vocab.JAP;
        else if (_type == 1)
            return (GameDataTable.isEnglish) ? _vocab.Meaning_ENG: _vocab.Meaning_CHI;
        
        return string.Empty;
    }
}
