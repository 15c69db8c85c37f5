/*
 * Checks the typed player name, then fills the shared player record with that name, today's date
 * as creation and last login, a login streak of 1, and a first pet (ID 101) before data loading
 * starts.
 */
using UnityEngine;

public class CreatePlayerManager : MonoBehaviour {
	public static CreatePlayerManager Share;

	public UIInput mNameInput;

	public void mAwake () {
		Share = this;
	}

	public void OpenPanel(){
		ScriptManager.Share.CloseAllPanel ();
		gameObject.SetActive (true);
	}

	public void ClickConfirmCreate(){
		// A rejected name shows a popup, clears the field and returns before any player data is
		// written.
		if(!InputChecking.hasValue(mNameInput.value)){
			VELNOLOR_PopUpPanel.Share.XCustomOK("輸入無效","玩家名字不能為空白字元",null);
			mNameInput.value = string.Empty;
			return;
		}
		PlayerInfo.Share.plyInfo.PLY_Name = mNameInput.value;
		PlayerInfo.Share.plyInfo.PLY_CreateDate = System.DateTime.Today;
		PlayerInfo.Share.plyInfo.PLY_LastLoginDate = System.DateTime.Today;
		PlayerInfo.Share.plyInfo.PLY_ContinLogin = 1;
		PlayerInfo.Share.AddPet (101,"ああ小白兔");

		VELNOLOR_DataSaving.Share.StartLoadData ();
	}


}
