/*
 * Labels the attached Text with the current pack's name and the 1-based level, e.g. stage 2, level
 * 4 gives "India Exhibit 1" and "Level 5" on two lines; a negative level number leaves the text
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameAndLevelNo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (DataManager.instance.currentLevelNo > -1) {
			GetComponent<Text> ().text = packName(DataManager.instance.currentStageNo) + "\nLevel " + (DataManager.instance.currentLevelNo + 1);
		}
	}

	string packName(int packNo)
	{
		string packNameValue = string.Empty;
		// Stage numbers outside 0 to 11 give an empty name.
		switch (packNo) {
		case 0:packNameValue="Egypt Exhibit 1";break;
		case 1:packNameValue="Egypt Exhibit 2";break;
		case 2:packNameValue="India Exhibit 1";break;
		case 3:packNameValue="India Exhibit 2";break;
		case 4:packNameValue="China Exhibit 1";break;
		case 5:packNameValue="China Exhibit 2";break;
		case 6:packNameValue="Mayan Exhibit 1";break;
		case 7:packNameValue="Mayan Exhibit 2";break;
		case 8:packNameValue="Roman Exhibit 1";break;
		case 9:packNameValue="Roman Exhibit 2";break;
		case 10:packNameValue="Royal Palace Exhibit 1";break;
		case 11:packNameValue="Royal Palace Exhibit 2";break;
		}
		return packNameValue;
	}
}
