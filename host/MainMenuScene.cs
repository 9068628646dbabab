// The MainMenu scene: the menu with its profile, option and quit screens, the music that
// survives loads (SoundManager) and the menu's own AC player.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class MainMenuScene
{
	public static void Build()
	{
		// One clip is both the looping menu music and SoundManager's Gui clip.
		AudioClip gui = Ui.Clip("Gui", 60);
		// A null parent makes the music object a root rather than part of the menu canvas.
		AudioSource bg = Ui.Audio("SoundManager", null, gui);
		bg.loop = true;
		SoundManager sm = bg.gameObject.AddComponent<SoundManager>();
		sm.inGame = Ui.Clip("inGame", 60);
		sm.Gui = gui;

		AudioSource ac = Ui.Audio("AC", null, Ui.Clip("menuIntro", 2));
		ac.gameObject.AddComponent<AC>().otherClip = Ui.Clip("menuLoop", 2);

		GameObject canvas = Ui.Rect("MainMenu");
		MainMenuHanlder m = canvas.AddComponent<MainMenuHanlder>();
		m.fade = Ui.Anim("fade");
		m.popUp = Ui.Anim("popUp");
		m.buttonSound = Ui.Audio("buttonSound", canvas);
		m.buttonClick = Ui.Clip("buttonClick", 0.3f);
		m.popUpSound = Ui.Audio("popUpSound", canvas, Ui.Clip("popUp", 0.3f));

		m.welcomeText = Ui.Text("welcomeText", canvas);
		// changeProfileClick is the text inside the ProfileScreen button.
		m.changeProfileClick = Ui.Text("changeProfileClick", Ui.Button("ProfileScreen", canvas, m.ProfileScreen).gameObject);
		m.check = Ui.Text("check", canvas);
		m.playButton = MenuButton("Play", canvas, m.Play);
		// The field is named highScoreButton, but the button calls AchivmentButtonClickEvent.
		m.highScoreButton = MenuButton("AchivmentButtonClickEvent", canvas, m.AchivmentButtonClickEvent);
		m.optionsButton = MenuButton("Options", canvas, m.Options);
		m.quitButton = MenuButton("Quit", canvas, m.Quit);

		// The intro: a fade whose child 0 is the welcome popup.
		m.introTrans = Ui.Add<Image>("introTrans", canvas);
		// The intro fade starts with its Image disabled.
		m.introTrans.enabled = false;
		m.introTrans.gameObject.AddComponent<Animator>();
		m.welcomPopup = Ui.Rect("welcomPopup", m.introTrans.gameObject);
		m.welcomPopup.AddComponent<Animator>();

		m.optionScreen = Ui.Rect("optionScreen", canvas);
		m.music = Ui.Toggle("MuteSound", m.optionScreen, m.MuteSound);
		m.sound = Ui.Toggle("MuteOtherSound", m.optionScreen, m.MuteOtherSound);
		// The traditional toggle gets no listener here.
		m.traditional = Ui.Toggle("traditional", m.optionScreen, null, false);
		Ui.Button("SwitchCursor", m.optionScreen, m.SwitchCursor);
		Ui.Button("SwitchFullScreen", m.optionScreen, m.SwitchFullScreen);
		Ui.Button("OptionOK", m.optionScreen, m.OptionOK);

		m.quitScreen = Ui.Rect("quitScreen", canvas);
		Ui.Button("Yes", m.quitScreen, m.Yes);
		Ui.Button("No", m.quitScreen, m.No);

		// The first profile; its validation popup holds the message at child 0, child 0.
		m.profileScreen = Ui.Rect("profileScreen", canvas);
		m.userNameEntered = Ui.Add<InputField>("UserName", m.profileScreen);
		m.profileOKButton = Ui.Button("ProfileActive", m.profileScreen, m.ProfileActive);
		m.ValidationText = Ui.Text("ValidationText", m.profileScreen, "10 Characters Maximum");
		m.validationPopUp = Ui.Rect("validationPopUp", m.profileScreen);
		Ui.Text("validationMsg", Ui.Rect("panel", m.validationPopUp));
		m.profileScreen.SetActive(false);

		// Profile slot i is toggle i: child 1 shows its name.
		m.profileSelectionScreen = Ui.Rect("profileSelectionScreen", canvas);
		// All three slot toggles share the name onChangeValue. Commands.Reach takes the first
		// on-screen match, so a typed click by that name reaches only the first slot.
		m.profileName = new Toggle[3];
		for (int i = 0; i < m.profileName.Length; i++)
		{
			m.profileName[i] = Ui.Toggle("onChangeValue", m.profileSelectionScreen, m.onChangeValue, false);
			// Background is made first and Label second, which is what puts the name at child 1.
			Ui.Rect("Background", m.profileName[i].gameObject);
			Ui.Text("Label", m.profileName[i].gameObject);
		}
		m.addButton = Ui.Button("add", m.profileSelectionScreen, m.add);
		m.removeButton = Ui.Button("Delete", m.profileSelectionScreen, m.Delete);
		m.selectButton = Ui.Button("changeProfile", m.profileSelectionScreen, m.changeProfile);
		m.profileSelectionScreen.SetActive(false);

		m.addProfileScreen = Ui.Rect("addProfileScreen", canvas);
		m.addUserNameEntered = Ui.Add<InputField>("AddUserName", m.addProfileScreen);
		Ui.Button("AddProfileOK", m.addProfileScreen, m.AddProfileOK);
		m.validationOnAdd = Ui.Text("validationOnAdd", m.addProfileScreen);

		// The message popup: Yes / No for a delete, OK (closes it as No does) for a notice.
		m.PopUpForMsg = Ui.Rect("PopUpForMsg", canvas);
		m.msgText = Ui.Text("msgText", m.PopUpForMsg);
		m.profileYes = Ui.Button("DeleteYes", m.PopUpForMsg, m.DeleteYes).gameObject;
		m.ProfileNo = Ui.Button("DeleteNo", m.PopUpForMsg, m.DeleteNo).gameObject;
		// OK runs DeleteNo, the same handler as the No button.
		m.profileOk = Ui.Button("OK", m.PopUpForMsg, m.DeleteNo).gameObject;
	}

	// A menu button whose label (child 2) OnMouseOver shows while the pointer is on it.
	static Button MenuButton(string name, GameObject parent, UnityAction onClick)
	{
		Button b = Ui.Button(name, parent, onClick);
		Ui.Rect("Icon", b.gameObject);
		Ui.Rect("Frame", b.gameObject);
		Ui.Text(name + "Label", b.gameObject, name).enabled = false;
		// The EventTrigger routes pointer enter and exit to OnMouseOver's Show and ShowExit, so
		// the typed hover and leave commands reach them through the trigger.
		OnMouseOver over = b.gameObject.AddComponent<OnMouseOver>();
		EventTrigger trigger = b.gameObject.AddComponent<EventTrigger>();
		trigger.triggers.Add(Entry(EventTriggerType.PointerEnter, over.Show));
		trigger.triggers.Add(Entry(EventTriggerType.PointerExit, over.ShowExit));
		return b;
	}

	/// <summary>
	/// The event data is dropped, so any parameterless action can serve as a trigger callback.
	/// </summary>
	static EventTrigger.Entry Entry(EventTriggerType id, UnityAction call)
	{
		EventTrigger.Entry e = new EventTrigger.Entry { eventID = id };
		e.callback.AddListener(d => call());
		return e;
	}
}
