/*
 * One shared dialog that shows either Yes/No buttons or an OK button. XCustomYesNo and XCustomOK
 * set the title, the text and the callback, then show the panel. Closing through Yes or OK hides
 * the panel and then runs the callback, while No only hides it.
 */
using UnityEngine;

public class VELNOLOR_PopUpPanel : MonoBehaviour {
	public static VELNOLOR_PopUpPanel Share;
	
	public UILabel mTitleLb;
	public UILabel mContentLb;
	public GameObject yesNoObj;
	public GameObject okObj;

	/// <summary>
	/// Stays set after the panel closes; only the next XCustom call replaces it.
	/// </summary>
	EventDelegate mAction;
		
	public void mAwake()
	{
		Share = this;
		ClosePanel(false);
	}

	public void OpenPanel()
	{
		gameObject.SetActive(true);
	}
	
	void ClosePanel(bool isYes)
	{
		gameObject.SetActive(false);
		// The panel is hidden first, so a callback that opens this dialog again leaves it visible.
		if (isYes && mAction != null)
			mAction.Execute();
	}

	public void ClickYesOrOK()
	{
		ClosePanel(true);
	}
	public void ClickNo()
	{
		ClosePanel(false);
	}

	public void XCustomYesNo(string _title, string _content, EventDelegate _action)
	{
		yesNoObj.SetActive(true);
		okObj.SetActive(false);
		mTitleLb.text = _title;
		mContentLb.text = _content;
		mAction = _action;
		OpenPanel();
	}
	
	public void XCustomOK(string _title, string _content, EventDelegate _action = null)
	{
		yesNoObj.SetActive(false);
		okObj.SetActive(true);
		mTitleLb.text = _title;
		mContentLb.text = _content;
		mAction = _action;
		OpenPanel();
	}
}
