/*
 * On click, finds the link in this label's text at the point that was hit and opens it. Clicks on
 * plain text, or on an object without a UILabel, do nothing.
 */
using UnityEngine;

/// <summary>
/// This script will open a specified URL when the widget it's attached to is clicked on.
/// Example: http://www.tasharen.com/forum/index.php?topic=3271.0
/// </summary>

public class OpenURLOnClick : MonoBehaviour
{
	void OnClick ()
	{
		UILabel lbl = GetComponent<UILabel>();
		if (lbl != null)
		{
			string url = lbl.GetUrlAtPosition(UICamera.lastWorldPosition);
			if (!string.IsNullOrEmpty(url)) Application.OpenURL(url);
		}
	}
}
