/*
 * Downloads an image from url when the object starts and shows it on this object's UITexture,
 * optionally resizing the widget to the image's pixel size.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Sample script showing how to display an image downloaded from the internet..
/// </summary>

[RequireComponent(typeof(UITexture))]
public class DownloadTexture : MonoBehaviour
{
	public string url = "http://www.yourwebsite.com/logo.png";
	public bool pixelPerfect = true;

	Texture2D mTex;

	IEnumerator Start ()
	{
		var www = new WWW(url);
		yield return www;

		mTex = www.texture;

		if (mTex != null)
		{
			var uitex = GetComponent<UITexture>();

			uitex.mainTexture = mTex;
			if (pixelPerfect) uitex.MakePixelPerfect();
		}

		www.Dispose();
	}

	void OnDestroy ()
	{
		// The downloaded texture belongs to this component and is destroyed with it.
		if (mTex != null) Destroy(mTex);
	}
}
