/*
 * Starts up the VELNOLOR components. Awake calls each component's mAwake so that every Share field
 * is set. Start then hands control to ScriptManager.mStart.
 */
using UnityEngine;

public class VELNOLOR_ScriptManager : MonoBehaviour {
	public VELNOLOR_DataSaving _VELNOLOR_DataSaving;
	public VELNOLOR_DataTransfer _VELNOLOR_DataTransfer;
	public VELNOLOR_PopUpPanel _VELNOLOR_PopUpPanel;
	public VELNOLOR_Cache _VELNOLOR_Cache;
	public VELNOLOR_EndGameManager _VELNOLOR_EndGameManager;
	public VELNOLOR_RevisionPanel _VELNOLOR_RevisionPanel;

	/// <summary>
	/// Share is set during Awake, so it exists before any Start runs, including
	/// ScriptManager.mStart.
	/// </summary>
	void Awake()
	{
		_VELNOLOR_DataSaving.mAwake();
		_VELNOLOR_DataTransfer.mAwake();
		_VELNOLOR_PopUpPanel.mAwake();
		_VELNOLOR_RevisionPanel.mAwake();
		_VELNOLOR_Cache.mAwake();
		_VELNOLOR_EndGameManager.mAwake();
	}

	void Start()
	{
		ScriptManager.Share.mStart();
	}
}
