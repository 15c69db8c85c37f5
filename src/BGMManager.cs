/*
 * Switches the background music between two assigned clips through AudioManager, and maps a
 * numeric pet ID to a vowel letter by its third digit.
 */
using UnityEngine;

public class BGMManager : MonoBehaviour {
	public static BGMManager Share;
	public void mAwake(){
		Share = this;
	}

	public AudioClip GameBGM;
	public AudioClip OutsideBGM;

	public void ChangeGameBGM(){
		AudioManager.share.changeBGM (GameBGM, true);
	}
	
	public void ChangeOutsideBGM(){
		AudioManager.share.changeBGM (OutsideBGM, true);
	}

	/// <summary>
	/// Reads the third character of the ID, e.g. 101 gives '1' and so "a"; an ID shorter than three
	/// characters throws.
	/// </summary>
	public string IDToEng(int _petID){
		switch(_petID.ToString()[2]){
		case '1':
			return "a";
		case '2':
			return "i";
		case '3':
			return "u";
		case '4':
			return "e";
		case '5':
			return "o";
		default:
			return string.Empty;
		}
	}


}
