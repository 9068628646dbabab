/*
 * Shows the achievement screen. Start records which scene came before and tints each slot lit or
 * dimmed from the saved flags. If the player came from gameplay, it unlocks the slot for the stage
 * just left, with the sparkle controller and sound. The first unlock of slot 11 hides the back
 * button and opens the credits after 1.5 seconds. Closing the credits scales them down and loads
 * the main menu a second later. The back button returns to the main menu or the stage map,
 * whichever opened this screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchimentScreenHandler :MonoBehaviour {
		public RuntimeAnimatorController sparkelAnim;
		public GameObject credits;
		public GameObject creditsTrans;
		public RuntimeAnimatorController scaleUp;
		public RuntimeAnimatorController scaleDown;
		public GameObject backButton;
		public AudioSource achivAnimSound;
		public GameObject[] achivementContainer;
		public string previousScreenName = string.Empty;
		
		void Awake ()
		{
				
				
		}
		void Start ()
		{
			if(DataManager.instance.currentSceneName=="GamePlay"&&DataManager.instance.BgSound){
				SoundManager._instance.Play();
			}
		// This must be read before the next line overwrites currentSceneName with this screen's
		// name, or previousScreenName would always be this scene.
		previousScreenName = DataManager.instance.currentSceneName;
		DataManager.instance.currentSceneName = Application.loadedLevelName;
		DataManager.instance.Save ();
		for (int i = 0; i < DataManager.instance.achivementBool.Length; i++) {
			
						if (DataManager.instance.achivementBool [i]) {
								achivementContainer [i].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
						} else {
								achivementContainer [i].GetComponent<Image> ().color = new Color (0, 0, 0, .5f);
						}
				}
		if (previousScreenName == "GamePlay") {
			// Stage numbers are one-based here, so leaving stage 3 unlocks slot 2. Slots 0 to 10
			// go through this branch and slot 11 through the next one.
			if((DataManager.instance.currentStageNo-1)<11){
				if(DataManager.instance.achivementBool[DataManager.instance.currentStageNo-1]==false){
			DataManager.instance.achivementBool[DataManager.instance.currentStageNo-1] = true;
			achivementContainer[DataManager.instance.currentStageNo-1].GetComponent<Animator>().runtimeAnimatorController = (sparkelAnim);
			DataManager.instance.Save();
					if (DataManager.instance.OtherSound)
					{
					achivAnimSound.Play();
					}
				}
			}else if((DataManager.instance.currentStageNo-1)==11 && DataManager.instance.achivementBool[11]==false){
					backButton.SetActive(false);
				DataManager.instance.currentStageNo = 11;
			DataManager.instance.achivementBool[11]=true;
			achivementContainer[11].GetComponent<Animator>().runtimeAnimatorController = (sparkelAnim);
			DataManager.instance.Save();
					if (DataManager.instance.OtherSound)
					{
					achivAnimSound.Play();
					}
				Invoke("showCredits",1.5f);
			}else if(DataManager.instance.currentStageNo>11){
				// A replay of the final level: the stage map needs a real stage.
				DataManager.instance.currentStageNo = 11;
				DataManager.instance.Save();
			}
			
			}
		}
		void showCredits()
		{
			credits.SetActive(true);
				creditsTrans.SetActive(true);
			credits.GetComponent<Animator>().runtimeAnimatorController = (scaleUp);
		
		}
		public void closeAndGomain()
		{
			creditsTrans.SetActive(false);
		credits.GetComponent<Animator>().runtimeAnimatorController = (scaleDown);
		Invoke ("callMainMenu", 1f);
		}
		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.LeftAlt) && Input.GetKeyDown ("enter")) {
				} else if (Input.GetKeyDown (KeyCode.RightAlt) && Input.GetKeyDown ("enter")) {
				}
		}
		void callMainMenu()
		{
			Application.LoadLevel("MainMenu");
		}
				public void BackClick ()
		{
			if(previousScreenName=="MainMenu")
		Application.LoadLevel("MainMenu");
			else Application.LoadLevel("StageScene");
	}
}
