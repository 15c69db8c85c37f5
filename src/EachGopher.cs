/*
 * Runs one gopher in a whack-a-mole round. It pops up showing an item from shared pools, waits for
 * a click or a five-second timeout, scores through Game01Manager, hides, and schedules its next
 * pop. All instances share static state: the question and answer pools, nextCorrTime, resetTime
 * and activeGopher. nextCorrTime makes pops draw from answerPool while it is above zero and drops
 * by one per hide. resetTime is a difficulty level that sets maxActiveGopher, the cap on how many
 * gophers are up at once. Each gopher cycles through SetUp, then AssignStart, StartShowUp, a click
 * or the timeout, StartHideUp, Hide and back to AssignStart, until StopTheGame breaks the cycle.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class EachGopher : MonoBehaviour
{
    public static List<string> questionPool = new List<string>();
    public static List<string> answerPool = new List<string>();
    /// <summary>
    /// Sampled uniformly after each question-pool draw. A 0 makes the next pop draw from
    /// questionPool again, and n delays that by n hides. The fourteen entries hold five 0s, six 1s,
    /// two 2s and one 3.
    /// </summary>
    static public int[] nextCorrectAnsTimesPool = { 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 2, 2, 3};
    static public int nextCorrTime = 0;

    public BoxCollider mCol;
    public GameObject mGopherObj;
    public UISprite mGopherSpt;
    public UILabel mAnsLb, mTipsLb;
    public UISprite mTipsSpt;
    public UILabel mCorrectLb;
    public UISprite mCorrectBGSpt;
    public UISprite mWrongSpt, mCorrectSpt;
    public TweenPosition mTwnPos;
    /// <summary>
    /// Raised by each question-pool draw and lowered by wrong or missed answers. StartHideUp clamps
    /// it to 1–16 and AssignStart maps it to maxActiveGopher.
    /// </summary>
    static public int resetTime = 0;
    /// <summary>
    /// Streak counter shared by all gophers. It multiplies the speed bonus and resets to zero only
    /// on a wrong click.
    /// </summary>
    static public int continueCorrect = 0;
    /// <summary>
    /// Raised in StartShowUp and lowered in Hide. It is compared with maxActiveGopher to hold back
    /// new pops.
    /// </summary>
    static public int activeGopher = 0;

    static public int maxActiveGopher;

    dVocab mVocab;
    bool mIsVocab = false;
    dWord mWord;
    bool mIsHira = false;

    /// <summary>
    /// While true, ClickSelf ignores clicks so that holding for tips does not also answer.
    /// </summary>
    bool isShowingTips = false;

    // 計時器
    Stopwatch mStopWatch;

    string pathBegin = "Sounds/pronounce/";
    string wordPath = "word/";


    /// <summary>
    /// Handles are kept so that a pending show, hide or tip coroutine can be stopped before it is
    /// restarted.
    /// </summary>
    Coroutine DelayStartHide, DelayStartShow, DelayShowTips;

    #region 開局設定
    /// <summary>
    /// Adds 10 to every widget's depth per row of three. Index 0–2 adds 0 and index 7 adds 7/3*10 =
    /// 20, so later rows draw above earlier ones. It adds to the current depth, so it must run only
    /// once per gopher.
    /// </summary>
    public void SetUp(int _index)
    {
        mGopherSpt.depth  = _index / 3 * 10 + mGopherSpt.depth;
        mAnsLb.depth      = _index / 3 * 10 + mAnsLb.depth;
        mTipsLb.depth     = _index / 3 * 10 + mTipsLb.depth;
        mTipsSpt.depth    = _index / 3 * 10 + mTipsSpt.depth;
        mCorrectLb.depth  = _index / 3 * 10 + mCorrectLb.depth;
        mCorrectBGSpt.depth   = _index / 3 * 10 + mCorrectBGSpt.depth;
        mWrongSpt.depth   = _index / 3 * 10 + mWrongSpt.depth;
        mCorrectSpt.depth = _index / 3 * 10 + mCorrectSpt.depth;

        // 隱藏回初始化
        mTwnPos.ResetToBeginning();
        mCol.enabled = false;
        mIsVocab = Game01Manager.Share.mIsVocab;


    }
    #endregion

    #region 開始顯示與否
    /// <summary>
    /// The very first pop of a round (resetTime 0) shows at once with a cap of 1. Otherwise the cap
    /// follows resetTime: below 5 gives 2, below 10 gives 3, below 15 gives 4 and above that 5. The
    /// pop is then delayed by a random 1–5 seconds.
    /// </summary>
    public void AssignStart()
    {
        // Stopping any pending show keeps at most one scheduled pop per gopher.
        if (DelayStartShow != null)
        {
            StopCoroutine(DelayStartShow);
        }
        
        
        // 初次出題
        if (resetTime == 0)
        {
            maxActiveGopher = 1;
            StartShowUp();
            return;
        }

        if (resetTime < 5)
        {
            maxActiveGopher = 2;
        }
        else if (resetTime < 10)
        {
            maxActiveGopher = 3;
        }
        else if (resetTime < 15)
        {
            maxActiveGopher = 4;
        }
        else
        {
            maxActiveGopher = 5;
        }

        DelayStartShow = StartCoroutine(StartShowDelay(Random.Range(1f, 5f)));
    }

    IEnumerator StartShowDelay(float _delay)
    {
        yield return new WaitForSeconds(_delay);

        // Waits in random 1–15 second steps while the shared count is at the cap. The count is
        // static, so every waiting gopher competes for the same free slots.
        while (activeGopher >= maxActiveGopher)
        {
            yield return new WaitForSeconds(Random.Range(1f, 15f));
            yield return null;
        }

        StartShowUp();
    }
    #endregion
    #region 顯示
    void StartShowUp()
    {
        // Counted before anything else, and Hide undoes it, so the count matches the gophers that
        // are up.
        activeGopher++;
        // 隱藏 提示
        mWrongSpt.gameObject.SetActive(false);
        mCorrectSpt.gameObject.SetActive(false);

        mAnsLb.gameObject.SetActive(true);
        mCorrectLb.gameObject.SetActive(false);
        mTipsLb.gameObject.SetActive(false);
        mTipsSpt.gameObject.SetActive(false);

        mTwnPos.PlayForward();
        
        // 題目
        if (nextCorrTime == 0)
        {
            // A question-pool draw also picks how many hides must pass before the next one and
            // raises the difficulty level.
            nextCorrTime = nextCorrectAnsTimesPool[Random.Range(0, nextCorrectAnsTimesPool.Length)];
            resetTime++;
            mAnsLb.text = questionPool[Random.Range(0, questionPool.Count)];
        }
        else
        {
            mAnsLb.text = answerPool[Random.Range(0, answerPool.Count)];
        }
            

        if (mIsVocab)
        {
            // The shown text is the lookup key for the item, so its tip, sound and correct-answer
            // label all come from that entry.
            mVocab = Vocab.GetVocab(mAnsLb.text);
            mTipsLb.text = GameDataTable.isEnglish ? mVocab.Meaning_ENG : mVocab.Meaning_CHI;
            

        }
        else
        {
            // Kana script is decided per item so that the tip sprite prefix matches the shown
            // text.
            mIsHira = Word.isHira(mAnsLb.text);
            mWord = Word.GetWord(mAnsLb.text);
            mTipsLb.text = mWord.ENG;
            mTipsSpt.spriteName = mIsHira? "hira_" + mWord.ENG: "kita_" + mWord.ENG;
           
        }

        // 自動消失
        if (DelayStartHide != null)
        {
            StopCoroutine(DelayStartHide);
            
        }
        
        // Restarts the five-second timeout. Whichever comes first, a click or the timeout, ends
        // this pop.
        DelayStartHide = StartCoroutine(OverTimeAndHide(5f));

        // 計時器 開始
        mStopWatch = new Stopwatch();
        mStopWatch.Start();

        mCol.enabled = true;
    }
    #endregion
    #region 按下回答
    /// <summary>
    /// A click is correct only when the text is in questionPool. Any other text is a wrong click,
    /// even if it came from answerPool.
    /// </summary>
    public void ClickSelf()
    {
        // 正在顯示提示
        if (isShowingTips)
        {
            return;
        }

        mCol.enabled = false;

        // 終止自動結束
        if (DelayStartHide != null)
            StopCoroutine(DelayStartHide);

        // 計時器 暫停
        mStopWatch.Stop();

        if (questionPool.Contains(mAnsLb.text))
        {
            StartHideUp(true, false);
        }
        else
        {
            StartHideUp(false, false);
        }
        // 發音
        if (mIsVocab)
        {
            AudioManager.share.playSoundOneShot(pathBegin + mVocab.TypeNum + "/" + mVocab.ENG, 1, 1, 0.01f);
        }
        else
        {
            AudioManager.share.playSoundOneShot(pathBegin + wordPath + mWord.ENG, 1, 1, 0.01f);
        }
    }
    #endregion
    #region 按下後回答
    /// <summary>
    /// The timeout reverses ClickSelf's judgement. Letting a question item escape is a miss, and
    /// letting any other item escape counts as correct.
    /// </summary>
    IEnumerator OverTimeAndHide(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        mCol.enabled = false;

        if (questionPool.Contains(mAnsLb.text))
        {
            StartHideUp(false, true);
        }
        else
        {
            StartHideUp(true, true);
        }
    }

    /// <summary>
    /// Correct answers score 400 + (int)(50 × streak × clamp(6 − seconds, 0, 6)). For example,
    /// streak 2 clicked after 1.5 s gives 400 + 450 = 850. A wrong click costs 1500, resets the
    /// streak, lowers resetTime by 3 and hides after 1.5 s. A missed question lowers resetTime by 2
    /// and leaves the streak as it was.
    /// </summary>
    void StartHideUp(bool _isCorrect, bool _isOverTime)
    {
        // 終止顯示更新
        if (DelayStartShow != null)
        {
            StopCoroutine(DelayStartShow);
        }

        if (_isOverTime || _isCorrect)
        {
            Invoke("Hide", 0.75f);
            if (_isCorrect)
            {
                mCorrectSpt.gameObject.SetActive(true);
                continueCorrect++;
                if (_isOverTime)
                {
                    // 以免計時器錯誤，重新宣告
                    mStopWatch = new Stopwatch();

                }
                Game01Manager.Share.Scoring(400 + (int)(50f * continueCorrect * Mathf.Clamp(6f - (float)mStopWatch.Elapsed.TotalSeconds, 0f, 6f)));
                Game01Manager.Share.PlayCorrectSX();
            }
            
            // 超時未點擊正確答案
            if (!_isCorrect && _isOverTime)
            {
                resetTime -= 2;
                maxActiveGopher = 3;
                Game01Manager.Share.PlayWrongSX();
            }
        }
        else
        {
            Invoke("Hide", 1.5f);
            continueCorrect = 0;
            Game01Manager.Share.Scoring(-1500);
            mWrongSpt.gameObject.SetActive(true);
            resetTime -= 3;
            maxActiveGopher = 4;
            Game01Manager.Share.PlayWrongSX();
        }

        // The lower bound of 1 means that once play starts, AssignStart never takes its
        // immediate-pop branch again.
        resetTime = Mathf.Clamp(resetTime, 1, 16);


        // 將正確答案顯示
        mCorrectLb.gameObject.SetActive(true);
        // Shows the meaning for vocab, or the English reading for words, in every outcome.
        mCorrectLb.text = mIsVocab ? (GameDataTable.isEnglish ? mVocab.Meaning_ENG : mVocab.Meaning_CHI) : mWord.ENG;


    }
    #endregion

    #region 隱藏並重建
    /// <summary>
    /// Frees the slot, retracts the gopher and counts one hide toward the next question-pool draw.
    /// It then calls AssignStart, which schedules the next pop and sets maxActiveGopher again from
    /// resetTime.
    /// </summary>
    void Hide()
    {
        activeGopher--;
        mTwnPos.PlayReverse();
        mCorrectLb.gameObject.SetActive(false);
        mTipsLb.gameObject.SetActive(false);
        mTipsSpt.gameObject.SetActive(false);
        if (nextCorrTime > 0)
        {
            nextCorrTime--;
        }
        AssignStart();

    }
    #endregion

    #region 提示
    /// <summary>
    /// The tips appear only after a 0.5 s hold, so a quick tap answers instead.
    /// </summary>
    public void PressShowTips()
    {
        DelayShowTips = StartCoroutine(ShowTips());
    }

    IEnumerator ShowTips()
    {
        yield return new WaitForSeconds(0.5f);
        isShowingTips = true;
        mTipsLb.gameObject.SetActive(true);
        // 標音
        if (!mIsVocab)
            mTipsSpt.gameObject.SetActive(true);

        // 發音
        if (mIsVocab)
        {
            AudioManager.share.playSoundOneShot(pathBegin + mVocab.TypeNum + "/" + mVocab.ENG, 1, 1, 0.01f);
        }
        else
        {
            AudioManager.share.playSoundOneShot(pathBegin + wordPath + mWord.ENG, 1, 1, 0.01f);
        }
    }

    /// <summary>
    /// Stopping the tip coroutine means a release within 0.5 s shows no tips. The flag is cleared a
    /// moment after the release, so a click arriving with this release is still ignored.
    /// </summary>
    public void ReleaseHideTips()
    {
        // 以免正確是玩家自己無意間按到的，所以慢一點執行這段
        Invoke("StopShowingTips", 0.01f);

        if (DelayShowTips != null)
            StopCoroutine(DelayShowTips);

        mTipsLb.gameObject.SetActive(false);
        mTipsSpt.gameObject.SetActive(false);
    }

    void StopShowingTips()
    {
        isShowingTips = false;
    }
    #endregion


    /// <summary>
    /// CancelInvoke drops any pending Hide. Without it, a gopher would call AssignStart again after
    /// the round ended.
    /// </summary>
    public void StopTheGame()
    {
        mCol.enabled = false;
        CancelInvoke();

        if (DelayStartHide != null)
            StopCoroutine(DelayStartHide);

        if (DelayStartShow != null)
            StopCoroutine(DelayStartShow);

        mGopherObj.SetActive(false);
    }
}
