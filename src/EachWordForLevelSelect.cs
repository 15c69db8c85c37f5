/*
 * Labels a word cell in level selection; picking it recolours the previous pick, highlights this
 * one and hands its word to SelectGameManager, with "首" standing for an empty word.
 */
using UnityEngine;

public class EachWordForLevelSelect : MonoBehaviour {
	public static UILabel lastLb = null;
	
	public UILabel mLb;
	
	public void AssignStart(string _word){
		mLb.text = _word;
		if(string.IsNullOrEmpty(mLb.text)){
			mLb.text = "首";
		}
	}
	
	public void Select(){
		lastLb.color = new Color32(214,112,157, 255);
		lastLb = mLb;
		
		mLb.color = Color.white;
		SelectGameManager.Share.wordBGObj.transform.position = transform.position;
		SelectGameManager.Share.mQuestion = mLb.text == "首" ? string.Empty: mLb.text;
	}
}
