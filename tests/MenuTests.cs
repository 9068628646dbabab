// The Splash and MainMenu scenes driven by typed commands: boot, profiles, options, quit,
// navigation, restart, and MainMenu's AC player and hover labels.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Starts a fresh game and accepts "Ann" as the first profile by typing into UserName and
	/// pressing ProfileActive. Tests that need an active user begin here and must dispose the
	/// returned game themselves.
	/// </summary>
	static TestGame WithAnn()
	{
		TestGame game = new TestGame();
		game.Run("type UserName Ann", "click ProfileActive");
		return game;
	}

	/// <summary>
	/// Looks the object up by name among everything the engine holds. If several objects share the
	/// name, the first one wins. If none does, First throws, so a missing object fails the test
	/// instead of yielding null.
	/// </summary>
	static T Find<T>(string name) where T : Component
	{
		return Engine.Objects().First(o => o.name == name).GetComponent<T>();
	}

	/// <summary>
	/// Profiles are stored as one file per name, `&lt;name&gt;.dat`, under this game's own data
	/// folder. Only the file's existence is checked, not its contents.
	/// </summary>
	bool Saved(TestGame game, string name) { return File.Exists(Path.Combine(game.dataPath, name + ".dat")); }

	[Fact]
	public void FirstRunGoesFromSplashToTheProfileScreen()
	{
		using TestGame game = new TestGame();
		// The "show" output starts with the current scene. So without any profile, Splash has
		// already handed over to MainMenu, which still offers the first-profile button.
		string shown = game.Run("show");
		Assert.StartsWith("scene MainMenu", shown);
		Assert.Contains("ProfileActive [button]", shown);
		// The first boot writes cc.dat before any profile has been accepted.
		Assert.True(Saved(game, "cc"));
	}

	[Fact]
	public void FirstProfileIsWelcomedAndSaved()
	{
		using TestGame game = WithAnn();
		string shown = game.Run("show");
		Assert.Contains("welcomeText: Welcome Ann", shown);
		// Once a profile is accepted, the first-profile button is gone from the screen.
		Assert.DoesNotContain("ProfileActive", shown);
		Assert.True(Saved(game, "Ann"));
	}

	[Fact]
	public void FirstProfileRefusesSpecialCharactersAndBlank()
	{
		using TestGame game = new TestGame();
		// Each Run returns only what its own commands printed, so the second assertion sees only
		// the message about the blank name. A bare "type UserName" leaves the field empty.
		Assert.Contains("validationMsg: Special Charecters are not allowed.", game.Run("type UserName a!b", "click ProfileActive", "show"));
		Assert.Contains("validationMsg: User Name Can Not Be Blank..", game.Run("type UserName", "click ProfileActive", "show"));
		Assert.False(Saved(game, "a!b"));
	}

	[Fact]
	public void ElevenLettersFlashValidationText()
	{
		using TestGame game = new TestGame();
		// Eleven letters are refused without a message. The validation text is tinted instead, and
		// its green channel reads 0 right after the click.
		game.Run("type UserName Abcdefghijk", "click ProfileActive");
		Assert.Equal(0, Find<Text>("ValidationText").color.g);
		string shown = game.Run("wait 2.5", "show");
		// After 2.5 seconds the text is empty again. Carriage returns are stripped so the empty
		// value matches "ValidationText: \n" whatever the line ending.
		Assert.Contains("ValidationText: \n", shown.Replace("\r", ""));
		Assert.Contains("ProfileActive [button]", shown);
	}

	[Fact]
	public void AddProfileFillsTheNextSlotOrSaysWhy()
	{
		using TestGame game = WithAnn();
		game.Run("click ProfileScreen", "click add");
		Assert.Contains("validationOnAdd: User Name Already Exist..", game.Run("type AddUserName Ann", "click AddProfileOK", "show"));
		Assert.Contains("validationOnAdd: 10 Characters Maximum", game.Run("type AddUserName Abcdefghijk", "click AddProfileOK", "show"));
		// A blank name goes to the msgText popup rather than validationOnAdd, and the OK on the
		// next line closes it.
		Assert.Contains("msgText: User Name Can Not Be Blank..", game.Run("type AddUserName", "click AddProfileOK", "show"));
		game.Run("click OK", "type AddUserName Bob", "click AddProfileOK");
		// Ann holds slot 0, so Bob fills slot 1.
		Assert.Equal("Bob", DataManager.instance.username[1]);
		string shown = game.Run("show");
		Assert.Contains("Label: Bob", shown);
		Assert.DoesNotContain("AddProfileOK", shown);
		Assert.True(Saved(game, "Bob"));
	}

	[Fact]
	public void ChangeProfileMakesTheTickedOneActive()
	{
		using TestGame game = WithAnn();
		// Clicking Bob's entry ticks it, and changeProfile then makes the ticked profile the
		// active one.
		game.Run("click ProfileScreen", "click add", "type AddUserName Bob", "click AddProfileOK", "click Bob", "click changeProfile");
		Assert.Contains("welcomeText: Welcome Bob", game.Run("show"));
		Assert.Equal("Bob", DataManager.instance.activeUser);
		// Bob is chosen for the first time, so his intro plays.
		Assert.True(Find<Image>("introTrans").enabled);
		Assert.Equal("popUp", Find<Animator>("welcomPopup").runtimeAnimatorController.name);
		// Once the fade is over, going back to Ann, chosen before, plays no intro.
		Find<Image>("introTrans").enabled = false;
		game.Run("click ProfileScreen", "click Ann", "click changeProfile");
		Assert.Equal("Ann", DataManager.instance.activeUser);
		Assert.False(Find<Image>("introTrans").enabled);
	}

	[Fact]
	public void DeleteRefusesTheActiveUserAndAsksForAnother()
	{
		using TestGame game = WithAnn();
		game.Run("click ProfileScreen", "click add", "type AddUserName Bob", "click AddProfileOK");
		// Ann is active, so deleting her only raises a message.
		Assert.Contains("msgText: Cant Delete Active User", game.Run("click Ann", "click Delete", "show"));
		game.Run("click OK");
		Assert.Contains("msgText: Delete Player ?", game.Run("click Bob", "click Delete", "show"));
		// DeleteNo cancels, and Bob's file is still there.
		game.Run("click DeleteNo");
		Assert.True(Saved(game, "Bob"));
		// A confirmed delete removes Bob's label, his file and the flag for slot 1.
		string shown = game.Run("click Bob", "click Delete", "click DeleteYes", "show");
		Assert.DoesNotContain("Bob", shown);
		Assert.False(Saved(game, "Bob"));
		Assert.False(DataManager.instance.userNameExist[1]);
	}

	[Fact]
	public void OptionsAreAppliedAndKeptAfterARestart()
	{
		using TestGame game = WithAnn();
		game.Run("click Options");
		// MuteSound toggles the mute on SoundManager while its Gui clip keeps playing, so two
		// presses restore the sound.
		Assert.Contains("SoundManager [playing Gui, muted]", game.Run("click MuteSound", "show"));
		Assert.Contains("SoundManager [playing Gui]", game.Run("click MuteSound", "show"));
		Assert.Contains("buttonSound [playing buttonClick]", game.Run("click MuteOtherSound", "click MuteOtherSound", "show"));
		// Leaves both sounds muted, turns on traditional tiles, switches the cursor and leaves
		// full screen, all applied by OptionOK.
		game.Run("click MuteSound", "click MuteOtherSound", "click traditional", "click SwitchCursor", "click SwitchFullScreen", "click OptionOK");
		Assert.Equal("arrow", Cursor.texture.name);
		Assert.False(Screen.fullScreen);

		// Restart keeps the same data folder, so every option below has to come back from the
		// saved files.
		game.Restart();
		string shown = game.Run("show");
		Assert.DoesNotContain("SoundManager [playing", shown);
		Assert.Contains("MuteOtherSound [toggle off]", game.Run("click Options", "show"));
		Assert.True(Find<AudioSource>("buttonSound").mute);
		Assert.True(DataManager.instance.TraditionalTile);
		Assert.Equal("arrow", Cursor.texture.name);
		Assert.Equal(800, Screen.width);
	}

	[Fact]
	public void QuitAsksFirst()
	{
		using TestGame game = WithAnn();
		// Quit only brings up a Yes/No question. No removes it, and only Yes sets the engine's
		// quit flag.
		Assert.Contains("Yes [button]", game.Run("click Quit", "show"));
		Assert.DoesNotContain("Yes [button]", game.Run("click No", "show"));
		game.Run("click Quit", "click Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PlayAndAchievementsLeaveTheMenu()
	{
		using TestGame game = WithAnn();
		DataManager.instance.stars[0, 0] = 2;
		// Going to StageScene through Play puts the star count set above back to 0.
		Assert.StartsWith("scene StageScene", game.Run("click Play", "show"));
		Assert.Equal(0, DataManager.instance.stars[0, 0]);
		// After the restart the menu is back, so the achievements button is tried from a fresh
		// MainMenu.
		game.Restart();
		Assert.StartsWith("scene AchivmentScene", game.Run("click AchivmentButtonClickEvent", "show"));
	}

	[Fact]
	public void ASecondRunFindsTheProfilesAndTheirProgress()
	{
		using TestGame game = WithAnn();
		game.Run("click ProfileScreen", "click add", "type AddUserName Bob", "click AddProfileOK");
		DataManager.instance.stars[0, 3] = 3;
		// Progress is written explicitly, then the restart must read both profiles, the active
		// user and the star count back from disk.
		DataManager.instance.Save();
		game.Restart();
		Assert.Contains("welcomeText: Welcome Ann", game.Run("show"));
		Assert.Contains("Label: Bob", game.Run("click ProfileScreen", "show"));
		Assert.Equal(3, DataManager.instance.stars[0, 3]);
	}

	[Fact]
	public void AddingAProfileKeepsTheActiveProfilesProgress()
	{
		using TestGame game = WithAnn();
		DataManager.instance.stars[0, 3] = 3;
		DataManager.instance.Save();
		// Ann's progress is saved first, then adding Bob and saving an option both write files.
		// After the restart her 3 stars must still be there.
		game.Run("click ProfileScreen", "click add", "type AddUserName Bob", "click AddProfileOK", "click Options", "click MuteSound");
		game.Restart();
		Assert.Equal(3, DataManager.instance.stars[0, 3]);
	}

	[Fact]
	public void ACPlaysItsClipThenTheOther()
	{
		using TestGame game = new TestGame();
		// AC starts on menuIntro and has moved on to menuLoop once 2 seconds have passed.
		Assert.Contains("AC [playing menuIntro]", game.Run("show"));
		Assert.Contains("AC [playing menuLoop]", game.Run("wait 2", "show"));
	}

	[Fact]
	public void HoverShowsAMenuButtonsLabel()
	{
		using TestGame game = new TestGame();
		// Hovering a menu button shows its label, and leaving it removes the label again.
		Assert.Contains("PlayLabel: Play", game.Run("hover Play", "show"));
		Assert.DoesNotContain("PlayLabel", game.Run("leave Play", "show"));
	}
}
