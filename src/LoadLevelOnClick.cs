/*
 * Loads the scene named by levelName when this object is clicked. A null or empty name does
 * nothing.
 */
using UnityEngine;

/// <summary>
/// Very simple script that when the user clicks on a collider with this script attached,
/// it will load the specified level.
/// </summary>

[AddComponentMenu("NGUI/Examples/Load Level On Click")]
public class LoadLevelOnClick : MonoBehaviour
{
	public string levelName;

	void OnClick ()
	{
		if (!string.IsNullOrEmpty(levelName)) Application.LoadLevel(levelName);
	}
}
