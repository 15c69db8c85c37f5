/*
 * Drives one option of a four-choice quiz. AssignStart fills the option from either a dWord or a
 * dVocab, hides its tip widgets and enables clicking. ClickAns then shows the tip text, reports
 * the choice to Game02Manager and plays the item's pronunciation. ClickAns reads whichever item
 * the latest AssignStart stored, so AssignStart must run first. The static theAnsType is shared by
 * every option and picks both the answer language and which fields become tips. The tip background
 * and outline colours are chosen at assign time, by comparing the item with the manager's current
 * question, so they are ready before the click shows them.
 */
using UnityEngine;

public class Each02Ans : MonoBehaviour {

    /// <summary>
    /// Shared by every option. Word tips branch on 0, 1 and anything else; vocab tips branch only
    /// on 0 versus anything else.
    /// </summary>
    static public int theAnsType = 0;

    public BoxCollider mCol;
    public UILabel mAnsText;
    public UILabel mAnsLb;
    public UILabel mTipsLb;
    public UILabel mTips1Lb;
    public UISprite mTipsSpt;
    public UISprite mTipsBGSpt;

    /// <summary>
    /// Tells whether mWord or mVocab holds the current item. Only the field set by the latest
    /// AssignStart overload is read.
    /// </summary>
    bool mIsVocab = false;
    dWord mWord;
    dVocab mVocab;


    string tipComp1;
    string tipComp2;

    /// <summary>
    /// Sprite names for the tip background, picked by whether this option is the current question.
    /// </summary>
    string correctSptName = "box";
    string wrongSptName = "box_darkpink";

    /// <summary>
    /// Outline colours applied to the tip labels, matching the correct and wrong backgrounds.
    /// </summary>
    Color32 correctColor = new Color32(40, 124, 159, 255);
    Color32 wrongColor = new Color32(180, 43, 55, 255);

    /// <summary>
    /// Clip paths are pathBegin plus either wordPath for words or the vocab's TypeNum and a slash,
    /// followed by the item's ENG text.
    /// </summary>
    string pathBegin = "Sounds/pronounce/";
    string wordPath = "word/";

    public void AssignStart(dWord _word)
    {
        mIsVocab = false;
        mWord = _word;
        mAnsLb.text = Game02Manager.Share.GetTypeWordString(mWord, theAnsType);



        mTipsLb.gameObject.SetActive(false);
        mTips1Lb.gameObject.SetActive(false);

        mTipsSpt.gameObject.SetActive(false);
        mTipsBGSpt.gameObject.SetActive(false);

        mCol.enabled = true;
        SetAnsText();

        // The comparison is by reference with Game02Manager.Share.mQuesWord, so only the exact
        // question object counts as correct.
        mTipsBGSpt.spriteName = Game02Manager.Share.mQuesWord == mWord ? correctSptName : wrongSptName;

        // Both tip labels get the colour here. The vocab overload colours only mTipsLb, because
        // vocab never shows mTips1Lb.
        mTips1Lb.effectColor = mTipsLb.effectColor = Game02Manager.Share.mQuesWord == mWord ? correctColor : wrongColor;

    }

    public void AssignStart(dVocab _vocab)
    {
        mIsVocab = true;
        mVocab = _vocab;
        mAnsLb.text = Game02Manager.Share.GetTypeWordString(mVocab, theAnsType);

        mTipsLb.gameObject.SetActive(false);
        mTips1Lb.gameObject.SetActive(false);

        mTipsSpt.gameObject.SetActive(false);
        mTipsBGSpt.gameObject.SetActive(false);

        mCol.enabled = true;
        SetAnsText();

        mTipsBGSpt.spriteName = Game02Manager.Share.mQuesVocab == mVocab ? correctSptName : wrongSptName;

        mTipsLb.effectColor = Game02Manager.Share.mQuesVocab == mVocab ? correctColor : wrongColor;

    }

    public void ClickAns()
    {

        // Turning the collider off first stops a second click from reporting the same answer
        // again.
        mCol.enabled = false;

        if (mIsVocab)
        {
            if (theAnsType == 0)
            {
                mTipsLb.text = GameDataTable.isEnglish ? mVocab.Meaning_ENG : mVocab.Meaning_CHI;
            }
            else
            {
                mTipsLb.text = mVocab.JAP;
            }
            Game02Manager.Share.AnsweredOneQuestion(mVocab);
        }
        else
        {
            // For words, tipComp1 goes to mTips1Lb and tipComp2 to mTipsLb. Each kana field
            // follows the manager's mIsHira flag, choosing the _H or _K variant.
            if (theAnsType == 0)//en
            {
                tipComp1 = mWord.ENG;
                tipComp2 = Game02Manager.Share.mIsHira ? mWord.CHI_H : mWord.CHI_K;
            }
            else if (theAnsType == 1)//jp
            {
                tipComp1 = Game02Manager.Share.mIsHira ? mWord.JAP_H : mWord.JAP_K;
                tipComp2 = Game02Manager.Share.mIsHira ? mWord.CHI_H : mWord.CHI_K;
            }
            else//cn
            {
                tipComp1 = mWord.ENG;
                tipComp2 = Game02Manager.Share.mIsHira ? mWord.JAP_H : mWord.JAP_K;
            }

            mTips1Lb.text = tipComp1;
            mTipsLb.text = tipComp2;

            // The phonetic sprite is a prefix plus ENG, so a sprite of that exact name must exist
            // in the atlas.
            mTipsSpt.spriteName = Game02Manager.Share.mIsHira ? "hira_" + mWord.ENG : "kita_" + mWord.ENG;


            mTips1Lb.gameObject.SetActive(true);
            mTipsSpt.gameObject.SetActive(true);
            Game02Manager.Share.AnsweredOneQuestion(mWord);
        }

        // These two are shown for both words and vocab. The second label and the sprite are shown
        // only in the word branch.
        mTipsLb.gameObject.SetActive(true);
        mTipsBGSpt.gameObject.SetActive(true);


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
    /// Letters the option A to D from its position among its siblings, so hierarchy order decides
    /// the letter. At index 4 or more the label keeps its old text.
    /// </summary>
    void SetAnsText()
    {
        switch (transform.GetSiblingIndex())
        {
            case 0:
                mAnsText.text = "A";
                break;
            case 1:
                mAnsText.text = "B";
                break;
            case 2:
                mAnsText.text = "C";
                break;
            case 3:
                mAnsText.text = "D";
                break;
        }
    }
}
