/*
 * Handles the settings panel: showing and hiding it, opening the revision and illustration panels,
 * going back to the Home scene, and passing four donation buttons on to IAPPurchaser's purchase
 * calls.
 */
using UnityEngine;

public class SettingManager : MonoBehaviour {

	public static SettingManager Share;
	public CompleteProject.Purchaser IAPPurchaser;

	public void mAwake () {
		Share = this;
	}

	public void OpenPanel () {
		gameObject.SetActive(true);
	}

	public void ClosePanel () {
		gameObject.SetActive(false);
	}

	public void ClickRevision () {
		VELNOLOR_RevisionPanel.Share.OpenPanel();
	}

	/// <summary>
	/// The illustration panel is opened before this panel hides itself.
	/// </summary>
	public void ClickIllustration () {
		IllustrationManager.Share.OpenPanel();
		ClosePanel();
	}

	/// <summary>
	/// Single mode closes every loaded scene, including additive game scenes, and loads Home.
	/// </summary>
	public void ClickBackToMainMenu () {
		UnityEngine.SceneManagement.SceneManager.LoadScene("Home", UnityEngine.SceneManagement.LoadSceneMode.Single);
	}

	public void ClickDonation1 () {
		IAPPurchaser.BuyDonation_HKD8();
	}

	public void ClickDonation2 () {
		IAPPurchaser.BuyDonation_HKD28();
	}

	public void ClickDonation3 () {
		IAPPurchaser.BuyDonation_HKD100();
	}

	public void ClickDonation4 () {
		IAPPurchaser.BuyDonation_HKD888();
	}
}
