/*
 * Boots the home scene. It reschedules the reminder notifications, loads the VELNOLOR scene if it
 * is absent, and calls mAwake on each panel manager in a fixed order so their static Share
 * references exist before other code uses them. mStart then hides every panel, prepares game
 * selection and shows the start menu, whose start collider is switched on after a short delay. The
 * remaining methods are the start button handler and two context-menu tools that wipe saved data
 * or grant every word item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScriptManager : MonoBehaviour {

	public static ScriptManager Share;

	public GameObject StartMenuPanelObj;
	public BoxCollider startCldr;
	public GameObject CreatePlayerPanelObj;
	public GameObject HomePanelObj;
	public GameObject PlayerTopPanelObj;
	public GameObject BottomPanelObj;

	public PlayerInfo _PlayerInfo;
	public CreatePlayerManager _CreatePlayerManager;
	public HomeManager _HomeManager;
	public PetStatusManager _PetStatusManager;
	public SelectGameManager _SelectGameManager;
	public ShopManager _ShopManager;
	public SettingManager _SettingManager;
	public IllustrationManager _IllustrationManager;
	public FullIllustrationManager _FullIllustrationManager;
	public BGMManager _BGMManager;

	private void Awake () {
		//local notification register
		LocalNotification.CancelNotification(1);
		LocalNotification.CancelNotification(2);
		LocalNotification.CancelNotification(3);
		LocalNotification.CancelNotification(4);
		RemindOnlineNotification();

		Share = this;
		// The VELNOLOR scene is loaded additively only when no VELNOLOR_DataTransfer instance
		// exists, so it is not loaded a second time.
		if (!VELNOLOR_DataTransfer.Share) {
			UnityEngine.SceneManagement.SceneManager.LoadScene("VELNOLOR", UnityEngine.SceneManagement.LoadSceneMode.Additive);
		}
		// Calling each mAwake from here fixes the order in which the managers set up.
		_PlayerInfo.mAwake();
		_CreatePlayerManager.mAwake();
		_HomeManager.mAwake();
		_PetStatusManager.mAwake();
		_SelectGameManager.mAwake();
		_ShopManager.mAwake();
		_SettingManager.mAwake();
		_IllustrationManager.mAwake();
		_FullIllustrationManager.mAwake();
		_BGMManager.mAwake();
	}

	public void mStart () {
		CloseAllPanel();
		_SelectGameManager.mStart();
		StartMenuPanelObj.SetActive(true);

		StartCoroutine(DelayEnableClickStart());
	}

	private IEnumerator DelayEnableClickStart () {
		yield return new WaitForSeconds(0.3f);
		startCldr.enabled = true;
	}

	private void RemindOnlineNotification () {
		// Read as milliseconds, the delays match the day comments: 86,400,000 = 24 × 60 × 60 ×
		// 1000 is one day, and the later delays are 7, 14 and 21 times that.
		LocalNotification.SendNotification( 1,	86400000L, "寵物們很肚餓了",			"快點進入雪國日文之家餵養你的寵物們吧！", new Color32( 0xff, 0x44, 0x44, 255 ), true, true, true, "app_icon" );		//1天
		LocalNotification.SendNotification( 2,	604800000L, "寵物們快餓暈了",			"快點進入雪國日文之家照顧你的寵物們吧！", new Color32( 0xff, 0x44, 0x44, 255 ), true, true, true, "app_icon" );		//7天
		LocalNotification.SendNotification( 3,	1209600000L, "你的日文生疏了",		"快點進入雪國日文之家溫習日文生字吧！", new Color32( 0xff, 0x44, 0x44, 255 ), true, true, true, "app_icon" );			//14天
		LocalNotification.SendNotification( 4,	1814400000L, "寵物們很想念你",		"快點進入雪國日文之家看看你的寵物們吧！", new Color32( 0xff, 0x44, 0x44, 255 ), true, true, true, "app_icon" );		//21天
	}

	/// <summary>
	/// The PetStatusManager, HomeManager and BGMManager objects keep their current active state.
	/// </summary>
	public void CloseAllPanel () {
		StartMenuPanelObj.SetActive(false);
		CreatePlayerPanelObj.SetActive(false);
		HomePanelObj.SetActive(false);
		PlayerTopPanelObj.SetActive(false);
		BottomPanelObj.SetActive(false);
		_SelectGameManager.gameObject.SetActive(false);
		_ShopManager.gameObject.SetActive(false);
		_SettingManager.gameObject.SetActive(false);
		_IllustrationManager.gameObject.SetActive(false);
		_FullIllustrationManager.gameObject.SetActive(false);
	}

	public void ClickMenuStart () {
		VELNOLOR_DataSaving.Share.StartLoadData();
	}

	[ContextMenu("DeleteAll")]
	public void DeleteAllDataAndLoadScene () {
		VELNOLOR_DataSaving.Share.DeleteAllData();
		// After the wipe, the Home scene is reloaded in Single mode so everything starts again
		// from empty data.
		SettingManager.Share.ClickBackToMainMenu();
	}

	[ContextMenu("AddItem")]
	public void AdminAddItem () {
		Data_Item _newItem;
		// Appends two entries per WordData element, one for JAP_H and one for JAP_K, each at
		// ItemMax, and saves once at the end.
		for (int i=0;i<GameDataTable.Share.WordData.Length;i++) {
			_newItem = new Data_Item();
			_newItem.ITM_Word = GameDataTable.Share.WordData[i].JAP_H;
			_newItem.ITM_Count = GameDataTable.ItemMax;
			PlayerInfo.Share.plyItem.Add(_newItem);

			_newItem = new Data_Item();
			_newItem.ITM_Word = GameDataTable.Share.WordData[i].JAP_K;
			_newItem.ITM_Count = GameDataTable.ItemMax;
			PlayerInfo.Share.plyItem.Add(_newItem);
		}
		VELNOLOR_DataSaving.Share.Save_ItemData();
	}
}
