/*
 * Fills one card of the full illustration view for a pet ID, life stage and status. It loads the
 * matching texture and status label, then either shows a black silhouette with the locked marker
 * when the player has no record, or the date the record was earned.
 */
using UnityEngine;

public class EachFullIllustration : MonoBehaviour {
	public UILabel dateLb;
	public UILabel statusLb;
	public UITexture petTxt;
	public GameObject NotYetObj;

	Data_Illustrator mIllustrator;
	int mPetID;
	int mLifeStage;
	int mStatus;

	public void AssignStart(int _petID,int _lifeStage,int _status){
		mPetID = _petID;
		mLifeStage = _lifeStage;
		mStatus = _status;

		mIllustrator = PlayerInfo.Share.GetIllustrator (mPetID, mLifeStage, mStatus);
		petTxt.mainTexture = VELNOLOR_Cache.Share.GetPetTexture (mPetID, mLifeStage, mStatus);
		statusLb.text = GetStatusString (mStatus);

		// No record: the texture is tinted pure black, so only its outline shows.
		if(mIllustrator == null){
			petTxt.color = new Color32(0,0,0,255);
			dateLb.text = "未解鎖";
			NotYetObj.SetActive(true);
		}else{
			petTxt.color = Color.white;
			NotYetObj.SetActive(false);
			// Day and month are padded to two digits, e.g. day 5 of month 3 reads 05.03. followed
			// by the year.
			dateLb.text = mIllustrator.ILL_AchieveTime.Day.ToString("D02") + "." + mIllustrator.ILL_AchieveTime.Month.ToString("D02") + "." + mIllustrator.ILL_AchieveTime.Year;
		}

		// The marker height depends on life stage; any other stage leaves it where it was.
		if(mLifeStage == 1){
			NotYetObj.transform.localPosition = new Vector3(0,-230,0);
		}else if(mLifeStage == 2){
			NotYetObj.transform.localPosition = new Vector3(0,-168,0);
		}else if(mLifeStage == 3){
			NotYetObj.transform.localPosition = new Vector3(0,-60,0);
		}
	}



	/// <summary>
	/// Statuses 1 to 7 each get a label; any other value gives an empty label.
	/// </summary>
	private string GetStatusString(int _status){
		switch(_status){
		case 1:
			return "(一般的)";
		case 2:
			return "(開心的)";
		case 3:
			return "(滿足的)";
		case 4:
			return "(傷心的)";
		case 5:
			return "(肚子餓的)";
		case 6:
			return "(吃飽的)";
		case 7:
			return "(憤怒的)";
		default:
			return string.Empty;
		}
	}
}
