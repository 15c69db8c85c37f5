/*
 * Registers itself as Share, starts hidden, and is shown or hidden by switching its GameObject on
 * or off.
 */
using UnityEngine;

public class VELNOLOR_RevisionPanel : MonoBehaviour {
	public static VELNOLOR_RevisionPanel Share;

	public void mAwake()
	{
		Share = this;
		gameObject.SetActive(false);
	}
	
	public void OpenPanel()
	{
		gameObject.SetActive(true);
	}

	public void ClosePanel()
	{
		gameObject.SetActive(false);
	}
}
