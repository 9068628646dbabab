/*
 * Runs the main menu: Start applies the saved sound, tile, cursor and screen settings, and each
 * option handler writes its change back to DataManager. Player profiles live in DataManager's
 * parallel per-slot arrays (username, userNameExist, isUserNew), and slot i is shown by
 * profileName[i], so those arrays must not be longer than the toggle array. Selecting a toggle
 * calls onChangeValue to enable the buttons; changeProfile, Delete and DeleteYes then read which
 * toggle is on. Every path that changes the slots renders the toggles again from DataManager
 * afterwards.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class MainMenuHanlder : MonoBehaviour
{
    public RuntimeAnimatorController fade;
    public RuntimeAnimatorController popUp;

    public GameObject welcomPopup;
    public Image introTrans;

    public Button playButton;
    public Button highScoreButton;
    public Button optionsButton;
    public Button quitButton;
    public Button profileOKButton;

    public GameObject optionScreen;
    public GameObject quitScreen;

    public GameObject profileScreen;
    public GameObject profileSelectionScreen;
    public GameObject addProfileScreen;
    public GameObject PopUpForMsg;
    public GameObject profileYes;
    public GameObject ProfileNo;
    public GameObject profileOk;
    public GameObject validationPopUp;

    public InputField userNameEntered;
    public InputField addUserNameEntered;
    public Text ValidationText;
    public Text validationOnAdd;


	public Toggle[] profileName;
    public Toggle sound;
    public Toggle music;
    public Toggle traditional;

    public AudioSource buttonSound;
    public AudioSource popUpSound;
    public AudioClip buttonClick;

    int occupiedSlotCount = 0;
    /// <summary>
    /// Slot of the toggle last read as selected; it keeps its old value when no toggle is on.
    /// </summary>
    public int userIndex;
    public Button addButton;
    public Button removeButton;
    public Button selectButton;

    public Text msgText;
    public Text welcomeText;
    public Text changeProfileClick;
    public Text check;

    void Awake()
    {
        // Button clicks stay silent until Start sets the mute state from the saved OtherSound
        // setting.
        buttonSound.mute = true;
    }

    // Use this for initialization
    void Start()
    {
        // With no Sound key the key is written and music starts; otherwise music plays only if
        // BgSound is set. The toggle and mute state are set again from DataManager further down,
        // so this block mainly decides whether playback starts.
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
            SoundManager._instance.bgSound.Play();
            music.isOn = true;
        }
        else
        {
            if (DataManager.instance.BgSound)
            {
                SoundManager._instance.bgSound.Play();
                music.isOn = true;
            }
            else
            {
                SoundManager._instance.bgSound.mute = music.isOn;
            }
        }
        optionScreen.SetActive(false);
        quitScreen.SetActive(false);
        addProfileScreen.SetActive(false);
        PopUpForMsg.SetActive(false);
        validationPopUp.SetActive(false);
        removeButton.interactable = false;
        selectButton.interactable = false;
        music.isOn = DataManager.instance.BgSound;
        SoundManager._instance.bgSound.mute = !music.isOn;
        sound.isOn = DataManager.instance.OtherSound;
        buttonSound.mute = !sound.isOn;
        traditional.isOn = DataManager.instance.TraditionalTile;

        // With no active user the profile screen opens at once, so a name is entered before play.
        if (DataManager.instance.activeUser != string.Empty)
        {
            welcomeText.text = "Welcome " + DataManager.instance.activeUser;
            changeProfileClick.text = "If you are not " + DataManager.instance.activeUser + ", Click here";
        }
        else
        {
            profileScreen.SetActive(true);
            welcomeText.text = string.Empty;
        }

        // All profile toggles start hidden; ProfileScreen shows the occupied ones when it opens.
        for (int i = 0; i < profileName.Length; i++)
        {
            profileName[i].gameObject.SetActive(false);

        }

        
        if (DataManager.instance.customCursor)
        {
            // The arrow texture from Resources becomes the cursor with its hotspot at the top-left
            // corner; passing null returns to the system cursor.
            Texture2D cursor = Resources.Load("Cursor/arrow") as Texture2D;
            Cursor.SetCursor(cursor, new Vector2(0, 0), CursorMode.Auto);
        }
        else
        {
            Cursor.SetCursor(null, new Vector2(0, 0), CursorMode.Auto);
        }

        if (DataManager.instance.fullScreen)
        {
            // Full screen takes the desktop's current resolution; otherwise the window is 800 by
            // 600.
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        else
        {
            Screen.SetResolution(800, 600, false);
        }
        // As on the level screen, music restarts only when returning from GamePlay, and then the
        // stored scene name is updated.
        if (DataManager.instance.currentSceneName == "GamePlay")
        {
            SoundManager._instance.Play();
        }
        DataManager.instance.currentSceneName = Application.loadedLevelName;
		buttonSound.clip = buttonClick;
        validationOnAdd.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Play()
    {

        // Loads the active user's saved progress so StageScene works on that profile's data.
        DataManager.instance.Load(DataManager.instance.activeUser);
        Application.LoadLevel("StageScene");
    }


    public void Options()
    {
        if (sound.isOn)
        {
            popUpSound.Play();
        }
        optionScreen.SetActive(true);
    }

    public void	 Quit()
    {
        quitScreen.SetActive(true);
    }

    //This Method Registers Option Seetings When Clicks Ok
    public void OptionOK()
    { 
        // Only the tile style is stored here; the music and sound toggles save themselves in
        // MuteSound and MuteOtherSound.
        optionScreen.SetActive(false);
        DataManager.instance.TraditionalTile = traditional.isOn;
       
        DataManager.instance.Save();
    }

    //This Method Mute The Bg Music According To Music on OR off 
    public void MuteSound()
    {
        DataManager.instance.BgSound = music.isOn;
        SoundManager._instance.bgSound.mute = !music.isOn;
        // Turning music on also calls Play, which starts the clip from its beginning.
        if (!SoundManager._instance.bgSound.mute)
        {
            SoundManager._instance.bgSound.Play();
        }
        DataManager.instance.Save();
    }

    //This Method Mute the Sound Effects According ta Sound on OR Off 
    public void MuteOtherSound()
    {
        DataManager.instance.OtherSound = sound.isOn;
        buttonSound.mute = !sound.isOn;
        // When effects are switched on, the click sound is played once as an audible check.
        if (!buttonSound.mute)
        {
            buttonSound.Play();
        }
        DataManager.instance.Save();
    }

    public void Yes()
    {
        Application.Quit();
    }

    public void No()
    {
        quitScreen.SetActive(false);
    }

    public void ProfileActive()
    {
        // Creates the first profile, always in slot 0. Checks run in order: a special-character
        // match anywhere in the name, a blank name, then the 10-character limit; e.g. "Ann"
        // passes, while an 11-letter name only flashes ValidationText.
        Regex specialCharPattern = new Regex("[~`!@#$%^&*()-+=|\\{}':;.,<>/?]");

        if (!specialCharPattern.IsMatch(userNameEntered.text))
        {
            if (userNameEntered.text != string.Empty)
            {
                if (userNameEntered.text.Length <= 10)
                {
                    // The name, its data file and the slot flags are written and saved before the
                    // welcome text is set; isUserNew[0] is set false and the intro is started here
                    // directly.
                    DataManager.instance.username[0] = userNameEntered.text;
                    DataManager.instance.CreateFile(userNameEntered.text);
                    DataManager.instance.userNameExist[0]=true;
					DataManager.instance.userIndex = 0;
					DataManager.instance.SaveUser();
                    DataManager.instance.activeUser = DataManager.instance.username[0];
                    welcomeText.text = "Welcome " + DataManager.instance.activeUser;
                    changeProfileClick.text = "If you are not " + DataManager.instance.activeUser + ", Click here";
                    DataManager.instance.isUserNew[0] = false;
                    DataManager.instance.SaveUser();
                    DataManager.instance.currentSceneName = Application.loadedLevelName;
                    DataManager.instance.Save();
                    profileScreen.SetActive(false);
                    welcomPopup.GetComponent<Animator>().runtimeAnimatorController = popUp;
                    introTrans.GetComponent<Animator>().runtimeAnimatorController = fade;
                    introTrans.enabled = true;
                }
                else
                {
                    StartCoroutine("ColorSwicther", ValidationText);
                }
            }
            else
            {
                validationPopUp.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "User Name Can Not Be Blank..";
                validationPopUp.SetActive(true);
            }
        }
        else
        {
            validationPopUp.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "Special Charecters are not allowed.";
            validationPopUp.SetActive(true);
        }
    }
    /// <summary>
    /// Alternates red and amber for the first 0.8 s, then stays amber, and after 2.2 s in total
    /// clears the label's text, so any message set before it starts disappears.
    /// </summary>
    IEnumerator ColorSwicther(Text label)
    {
        label.color = new Color(1.0f, 0.0f, 0.0f);
        yield return new WaitForSeconds(0.2f);
        label.color = new Color(1.0f, 0.8f, 0.0f);
        yield return new WaitForSeconds(0.2f);
        label.color = new Color(1.0f, 0.0f, 0.0f);
        yield return new WaitForSeconds(0.2f);
        label.color = new Color(1.0f, 0.8f, 0.0f);
        yield return new WaitForSeconds(0.2f);
        label.color = new Color(1.0f, 0.8f, 0.0f);
        yield return new WaitForSeconds(0.2f);
        label.color = new Color(1.0f, 0.8f, 0.0f);
        yield return new WaitForSeconds(0.2f);
        label.color = new Color(1.0f, 0.8f, 0.0f);
        yield return new WaitForSeconds(1.0f);
        label.text = string.Empty;
        StopCoroutine("ColorSwicther");
    }

    //This Method Creates The Profile Based On User Name
    public void ProfileScreen()
    {
        if (sound.isOn)
        {
            popUpSound.Play();
        }
        // An occupied slot shows its name on the toggle's child 1 and also names the toggle's
        // GameObject after it; a free slot is hidden.
        for (int i = 0; i < DataManager.instance.userNameExist.Length; i++)
        {
            if (DataManager.instance.userNameExist[i])
            {

                profileName[i].transform.GetChild(1).GetComponent<Text>().text = DataManager.instance.username[i];
                profileName[i].transform.name = DataManager.instance.username[i];
                profileName[i].gameObject.SetActive(true);
            }
            else
            {
                profileName[i].gameObject.SetActive(false);
            }
        }
        // occupiedSlotCount is a field, so it is reset after use. Add stays enabled while any slot
        // is hidden, meaning free.
        for (int i = 0; i < profileName.Length; i++)
        {
            if (profileName[i].gameObject.activeSelf)
            {
                occupiedSlotCount++;
            }
        }
        // For example, with four toggles, three shown enables Add and four shown disables it.
        if (occupiedSlotCount < profileName.Length)
        {
            addButton.interactable = true;
        }
        else
        {
            addButton.interactable = false;
        }
        occupiedSlotCount = 0;
        profileSelectionScreen.SetActive(true);
    }

    //This Method Adds New User Name
    public void add() 
    {
        if (sound.isOn)
        {
            popUpSound.Play();
        }
        addProfileScreen.SetActive(true);
        addUserNameEntered.text = string.Empty;
    }

    //This Method Stores The Player Name Into Data Manager Contains Above Condition
    public void AddProfileOK()
    {
        // Checks run in order: an existing name, a blank name, then the 10-character limit. Name
        // comparison is exact, so "ann" and "Ann" count as different.
        if (!CheckExist(addUserNameEntered.text))
        {
            if (addUserNameEntered.text != string.Empty)
            {
                if (addUserNameEntered.text.Length <= 10)
                {
                    // The new profile takes the first free slot. If every slot is taken the loop
                    // stores nothing, yet the toggles are still refreshed and the add screen is
                    // closed.
                    for (int i = 0; i < DataManager.instance.userNameExist.Length; i++)
                    {
                        if (!DataManager.instance.userNameExist[i])
                        {
                            DataManager.instance.userNameExist[i] = true;
                            DataManager.instance.username[i] = addUserNameEntered.text;
                            DataManager.instance.userIndex = i;
                            DataManager.instance.CreateFile(addUserNameEntered.text);
                            // isUserNew marks the slot so changeProfile plays the intro the first
                            // time it is selected.
                            DataManager.instance.isUserNew[i] = true;
                            DataManager.instance.SaveUser();
                            // CreateFile loaded the new profile's data; the active profile's is put back.
                            DataManager.instance.Load(DataManager.instance.activeUser);
                            break;
                        }
                    }
                    // Same rendering and Add-button rule as ProfileScreen.
                    for (int i = 0; i < DataManager.instance.userNameExist.Length; i++)
                    {
                        if (DataManager.instance.userNameExist[i])
                        {

                            profileName[i].transform.GetChild(1).GetComponent<Text>().text = DataManager.instance.username[i];
                            profileName[i].transform.name = DataManager.instance.username[i];
                            profileName[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            profileName[i].gameObject.SetActive(false);
                        }
                    }
                    for (int i = 0; i < profileName.Length; i++)
                    {
                        if (profileName[i].gameObject.activeSelf)
                        {
                            occupiedSlotCount++;
                        }
                    }
                    if (occupiedSlotCount < profileName.Length)
                    {
                        addButton.interactable = true;
                    }
                    else
                    {
                        addButton.interactable = false;
                    }
                    occupiedSlotCount = 0;
                    addProfileScreen.SetActive(false);

                }
                else
                {
                    validationOnAdd.text = "10 Characters Maximum";
                    StartCoroutine("ColorSwicther", validationOnAdd);
                }
            }
            else
            {
                // A blank name gets the message pop-up in its OK-only form, while the other two
                // errors flash validationOnAdd.
                msgText.text = "User Name Can Not Be Blank..";
                profileYes.SetActive(false);
                ProfileNo.SetActive(false);
                profileOk.SetActive(true);
                PopUpForMsg.SetActive(true);
            }
        }
        else
        {
            validationOnAdd.text = "User Name Already Exist..";
            StartCoroutine("ColorSwicther", validationOnAdd);
        }
    }

    //This Method Checks For User Name Exist Or Not
    bool CheckExist(string userName)
    {
        // Only occupied slots are compared; the loop runs over username but also indexes
        // userNameExist, so both arrays need the same length.
        for (int i = 0; i < DataManager.instance.username.Length; i++)
        {
            if (DataManager.instance.userNameExist[i] && DataManager.instance.username[i] == userName)
            {
                return true;
            }
        }
        return false;
    }

    //This method Changes The Profile Based On Toggle selection
    public void changeProfile()
    {
        // The toggles are rendered again first; then userIndex takes the last shown toggle that is
        // on, or keeps its previous value if none is on.
        for (int i = 0; i < DataManager.instance.userNameExist.Length; i++)
        {
            if (DataManager.instance.userNameExist[i])
            {

                profileName[i].transform.GetChild(1).GetComponent<Text>().text = DataManager.instance.username[i];
                profileName[i].transform.name = DataManager.instance.username[i];
                profileName[i].gameObject.SetActive(true);
            }
            else
            {
                profileName[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < profileName.Length; i++)
        {
            if (profileName[i].gameObject.activeSelf)
            {
                if (profileName[i].isOn)
                {
                    userIndex= i;
                }
            }
        }
        // The intro plays only for a profile never chosen before.
        if (DataManager.instance.isUserNew[userIndex])
        {
            welcomPopup.GetComponent<Animator>().runtimeAnimatorController = popUp;
            introTrans.GetComponent<Animator>().runtimeAnimatorController = fade;
            introTrans.enabled = true;
        }
        // Order matters: the slot index is saved and the user list reloaded before Load reads the
        // newly active user's progress.
        DataManager.instance.activeUser = DataManager.instance.username[userIndex];
        welcomeText.text = "Welcome " + DataManager.instance.activeUser;
        changeProfileClick.text = "If you are not " + DataManager.instance.activeUser + ", Click here";
        DataManager.instance.userIndex = userIndex;
        DataManager.instance.SaveUser();
        DataManager.instance.LoadUser();
        DataManager.instance.Load(DataManager.instance.activeUser);
        DataManager.instance.currentSceneName = Application.loadedLevelName;

        for (int i = 0; i < profileName.Length; i++)
        {
            profileName[i].isOn = false;
        }
        addButton.interactable = true;
        removeButton.interactable = false;
        selectButton.interactable = false;
        profileSelectionScreen.SetActive(false);
        // This branch also sets the animator on the intro's first child, then clears and saves
        // isUserNew for this slot.
        if (DataManager.instance.isUserNew[userIndex])
        {
            introTrans.enabled = true;
            introTrans.GetComponent<Animator>().runtimeAnimatorController = fade;
            introTrans.transform.GetChild(0).GetComponent<Animator>().runtimeAnimatorController = popUp;
            DataManager.instance.isUserNew[userIndex] = false;
            DataManager.instance.Save();

        }
    }


    //This Method Shows The Delete PopUp
    public void Delete()
    {
        // The first toggle that is on gives the slot; with none on, userIndex keeps its earlier
        // value.
        for (int i = 0; i < profileName.Length; i++)
        {
            if (profileName[i].isOn)
            {
                userIndex = i;
                break;
            }
        }
		// The active profile cannot be deleted, so the pop-up shows only OK. Any other slot gets
		// the Yes and No buttons, and DeleteYes does the removal.
		if (DataManager.instance.activeUser == DataManager.instance.username[userIndex])
        {
            msgText.text = "Cant Delete Active User";
            profileOk.SetActive(true);
            PopUpForMsg.SetActive(true);
            profileYes.SetActive(false);
            ProfileNo.SetActive(false);
        }
        else
        {
            msgText.text = "Delete Player ?";
            profileYes.SetActive(true);
            ProfileNo.SetActive(true);
            profileOk.SetActive(false);
            PopUpForMsg.SetActive(true);
        }
    }

    //This Method Deletes The Player Name When Dlete Clicks Yes
    public void DeleteYes()
    {
        // Removes the first slot whose toggle is on, then clears every toggle and resets the
        // buttons to their no-selection state.
        for (int i = 0; i < profileName.Length; i++)
        {
            if (profileName[i].isOn)
            {
                userIndex = i;
                DataManager.instance.isUserNew[i] = false;
                RemoveUser(userIndex);
                break;
            }
        }
        for (int i = 0; i < profileName.Length; i++)
        {
            profileName[i].isOn = false;
        }
        addButton.interactable = true;
        removeButton.interactable = false;
        selectButton.interactable = false;
        PopUpForMsg.SetActive(false);
    }

    //This Method Exits From Pop Up on Clicking No
    public void DeleteNo()
    {

        // Clears the selection and restores the no-selection button state without changing any
        // profile.
        for (int i = 0; i < profileName.Length; i++)
        {
            profileName[i].isOn = false;
        }
        addButton.interactable = true;
        removeButton.interactable = false;
        selectButton.interactable = false;
        PopUpForMsg.SetActive(false);
    }

    //This Method Removes The User
    void RemoveUser(int userIndex)
    {
        // DataManager.Delete is given the slot's name, so it must run before that name is cleared.
        profileName[userIndex].gameObject.SetActive(false);
        DataManager.instance.userNameExist[userIndex] = false;
        DataManager.instance.Delete(DataManager.instance.username[userIndex]);
        DataManager.instance.username[userIndex] = string.Empty;


        // Delete offers Yes only when the chosen slot is not the active user, so the welcome text
        // keeps the current name.
        welcomeText.text = "Welcome " + DataManager.instance.activeUser;
        changeProfileClick.text = "If you are not " + DataManager.instance.activeUser + ", Click here";
        DataManager.instance.SaveUser();


        addButton.interactable = true;
        removeButton.interactable = false;
        selectButton.interactable = false;
        for (int i = 0; i < DataManager.instance.userNameExist.Length; i++)
        {
            if (DataManager.instance.userNameExist[i])
            {

                profileName[i].transform.GetChild(1).GetComponent<Text>().text = DataManager.instance.username[i];
                profileName[i].transform.name = DataManager.instance.username[i];
                profileName[i].gameObject.SetActive(true);
            }
            else
            {
                profileName[i].gameObject.SetActive(false);
            }
        }
    }
    public void AchivmentButtonClickEvent()
    {
        Application.LoadLevel("AchivmentScene");
    }

    //This method on Toggle Value Change
    public void onChangeValue()
    {
        // While a selection is pending, Add is disabled and Select enabled; Remove is enabled only
        // when more than one profile is shown, so the last profile cannot be removed.
        int visibleProfileCount = 0;
        for (int i = 0; i < profileName.Length; i++)
        {
            if (profileName[i].gameObject.activeSelf)
            {
                visibleProfileCount++;
            }
        }
        addButton.interactable = false;
        if (visibleProfileCount > 1)
        {
            removeButton.interactable = true;
        }
        else
        {
            removeButton.interactable = false;
        }
        selectButton.interactable = true;
    }

    public void SwitchCursor()
    {
        // Flips and saves the setting, then applies it the same way Start does.
        DataManager.instance.customCursor = !DataManager.instance.customCursor;
        DataManager.instance.Save();
        if (DataManager.instance.customCursor)
        {
            Texture2D cursor = Resources.Load("Cursor/arrow") as Texture2D;
            Cursor.SetCursor(cursor, new Vector2(0, 0), CursorMode.Auto);
        }
        else
        {
            Cursor.SetCursor(null, new Vector2(0, 0), CursorMode.Auto);
        }
    }

    public void SwitchFullScreen()
    {
        // Flips and saves the setting; full screen uses the desktop resolution, windowed mode is
        // 800 by 600.
        DataManager.instance.fullScreen = !DataManager.instance.fullScreen;
        DataManager.instance.Save();
        if (DataManager.instance.fullScreen)
        {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
        else
        {
            Screen.SetResolution(800, 600, false);
        }
    }
}
