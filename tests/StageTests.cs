// The stage map and the achievement screen, opened on saved progress as the game would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests
{
	/// <summary>
	/// Returns the first engine object with this name. First throws when there is none.
	/// </summary>
	static GameObject Find(string name) { return Engine.Objects().First(o => o.name == name); }

	// Saves the progress as it was left in the scene `from`, then opens `scene`.
	static DataManager Open(TestGame game, string scene, string from, System.Action<DataManager> progress)
	{
		DataManager data = DataManager.instance;
		// Records which scene the progress was left in before it is saved. The achievement tests
		// pick their back target from it.
		data.currentSceneName = from;
		progress(data);
		data.Save();
		// The scene switch only takes effect while the game is stepped, so the short wait lets the
		// new scene come up before the caller inspects it.
		Application.LoadLevel(scene);
		game.Run("wait 0.1");
		return data;
	}

	[Fact]
	public void StageMapShowsProgressAndPagesThroughStages()
	{
		using TestGame game = new TestGame();
		DataManager data = Open(game, "StageScene", "MainMenu", d =>
		{
			d.unlock[0, 1] = true;
			d.unlock[1, 0] = true;
			d.stars[0, 0] = 2;
			d.currentLevelNo = 1;
			d.levelScreenPopUpBool = true;
			d.sectionTotalGoldenTileCount[0] = 70;
		});
		string shown = game.Run("show");
		// unlock[0, 1] opens Level1-2, while Level1-3, still locked, stays not interactable.
		Assert.Contains("Level1-2 [button, covered]", shown);
		Assert.Contains("Level1-3 [button, not interactable, covered]", shown);
		Assert.Contains("PopUpText: To Unlock Egypt Exhibit 2. You Need 8 more Stars.", shown);
		// The third child of Level1-1 holds its star images. With stars[0, 0] = 2, the first two
		// are active and the third is not.
		Assert.Equal(new[] { true, true, false }, Find("Level1-1").transform.GetChild(2).Cast<Transform>().Select(s => s.gameObject.activeSelf));
		// The fourth child of a stage is inactive for Stage2, whose first level is unlocked, and
		// active for Stage3, whose first level is not.
		Assert.False(Find("Stage2").transform.GetChild(3).gameObject.activeSelf);
		Assert.True(Find("Stage3").transform.GetChild(3).gameObject.activeSelf);
		// currentLevelNo = 1 puts the spark on the second level of stage 1, Level1-2.
		Assert.Equal("Level1-2", Find("LevelSpark(Clone)").transform.parent.name);

		// OK closes the popup within half a second and clears levelScreenPopUpBool, so the popup
		// isn't shown on the next visit.
		game.Run("click OKButtonEvent", "wait 0.5");
		Assert.DoesNotContain("PopUpText", game.Run("show"));
		Assert.False(data.levelScreenPopUpBool);

		// unlock makes every level button interactable and hides Stage3's cover.
		game.Run("click unlock");
		Assert.DoesNotContain("not interactable", game.Run("show"));
		Assert.False(Find("Stage3").transform.GetChild(3).gameObject.activeSelf);

		// From the first page, three Next and one Previous leave page 2, and dragging the stages
		// by -1000 then snaps to page 3.
		game.Run("click Next", "click Next", "click Next", "click Previous", "drag Stages -1000");
		Assert.Equal(3, DragSnapper.instance.CurrentTarget);
		game.Run("click Level4-1");
		// Stage and level numbers are zero-based, so Level4-1 gives (3, 0) and the loading
		// background Level_3.
		Assert.Equal((3, 0), (data.currentStageNo, data.currentLevelNo));
		Assert.Equal("Level_3", Find("LoadingBackground").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void PopUpAfterTheFinalLevelWithThreeStarsCongratulates()
	{
		using TestGame game = new TestGame();
		Open(game, "StageScene", "MainMenu", d =>
		{
			d.levelScreenPopUpBool = true;
			// Three stars on level 14 of stage 11 make this the final level, so the popup
			// congratulates instead of counting stars.
			d.currentStageNo = 11;
			d.stars[11, 14] = 3;
		});
		Assert.Contains("PopUpText: Congratulations Detective you solve the mistry", game.Run("show"));
	}

	[Fact]
	public void ATutorialStepLeftSavedMarksTheFirstLevel()
	{
		using TestGame game = new TestGame();
		// A negative level number left in the save is turned back to 0 on entry, and the spark
		// sits on Level1-1.
		DataManager data = Open(game, "StageScene", "MainMenu", d => d.currentLevelNo = -3);
		Assert.Equal(0, data.currentLevelNo);
		Assert.Equal("Level1-1", Find("LevelSpark(Clone)").transform.parent.name);
	}

	[Fact]
	public void UnlockLastsOnlyForTheVisitAndBackGoesToMainMenu()
	{
		using TestGame game = new TestGame();
		Open(game, "StageScene", "MainMenu", d => { });
		game.Run("click unlock", "click BackClicked", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Application.LoadLevel("StageScene");
		// Reloading the map shows Level1-2 locked again, so unlock is never saved.
		Assert.Contains("Level1-2 [button, not interactable]", game.Run("wait 0.1", "show"));
	}

	[Fact]
	public void FirstLevelLoadsTheTutorialThroughTheLoadingScreen()
	{
		using TestGame game = new TestGame();
		DataManager data = Open(game, "StageScene", "MainMenu", d => { });
		// After 2.9 seconds the loading screen shows with its slider still at 0 and the Next
		// button gone.
		game.Run("click Level1-1", "wait 2.9");
		Assert.Equal(1, LevelScreenManager.instance.levelSelected);
		string shown = game.Run("show");
		Assert.Contains("LoadingSlider [slider] 0", shown);
		Assert.DoesNotContain("Next [button]", shown);
		Assert.Equal("Level_0", Find("LoadingBackground").GetComponent<Image>().sprite.name);

		Slider slider = Find("LoadingSlider").GetComponent<Slider>();
		// Steps one frame at a time, up to 50 frames, until the slider moves. It reaches 0.3 while
		// StageScene is still loaded, and GamePlay only follows after the next wait.
		for (int i = 0; i < 50 && slider.value == 0; i++) Engine.Step();
		Assert.Equal(0.3f, slider.value, 3);
		Assert.Equal("StageScene", Application.loadedLevelName);
		game.Run("wait 0.1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// The first level is started as stage 0, level -5.
		Assert.Equal((0, -5), (data.currentStageNo, data.currentLevelNo));
	}

	[Fact]
	public void LastLevelOfAStageLightsItsAchievement()
	{
		using TestGame game = new TestGame();
		DataManager data = Open(game, "AchivmentScene", "GamePlay", d =>
		{
			d.BgSound = false;
			d.achivementBool[0] = true;
			d.currentStageNo = 3;
		});
		// BgSound is off, so the unlock sound is the clip heard.
		Assert.Contains("AchivAnimSound [playing achivUnlock]", game.Run("show"));
		// Coming from GamePlay with currentStageNo = 3 lights Achievement3, index 2, with the
		// sparkle animation. The earned Achievement1 stays fully opaque and the unearned
		// Achievement4 is drawn at half alpha.
		Assert.True(data.achivementBool[2]);
		Assert.Equal("sparkelAnim", Find("Achievement3").GetComponent<Animator>().runtimeAnimatorController.name);
		Assert.Equal(1f, Find("Achievement1").GetComponent<Image>().color.a);
		Assert.Equal(0.5f, Find("Achievement4").GetComponent<Image>().color.a);
		// Because the progress came from GamePlay, back returns to the stage map.
		game.Run("click BackClick", "wait 0.1");
		Assert.Equal("StageScene", Application.loadedLevelName);
	}

	[Fact]
	public void BackFromAchievementsOpenedFromMainMenuGoesThere()
	{
		using TestGame game = new TestGame();
		Open(game, "AchivmentScene", "MainMenu", d => d.currentStageNo = 3);
		// Opened from MainMenu, the same stage number lights nothing and Achievement3 stays at
		// half alpha.
		Assert.Equal(0.5f, Find("Achievement3").GetComponent<Image>().color.a);
		game.Run("click BackClick", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LastStageOpensTheCreditsThenMainMenu()
	{
		using TestGame game = new TestGame();
		DataManager data = Open(game, "AchivmentScene", "GamePlay", d =>
		{
			d.BgSound = false;
			d.OtherSound = false;
			d.currentStageNo = 12;
		});
		string shown = game.Run("show");
		// With currentStageNo = 12, the back button, the unlock sound and the close button are all
		// absent at first, and the stage number is lowered to 11.
		Assert.DoesNotContain("BackClick", shown);
		Assert.DoesNotContain("achivUnlock", shown);
		Assert.DoesNotContain("closeAndGomain", shown);
		Assert.Equal(11, data.currentStageNo);
		// The close button appears after 1.5 seconds, and the credits text keeps moving up.
		Assert.Contains("closeAndGomain [button]", game.Run("wait 1.5", "show"));
		RectTransform text = (RectTransform)Find("CreditsText").transform;
		float y = text.anchoredPosition.y;
		game.Run("wait 0.5");
		Assert.True(text.anchoredPosition.y > y);
		game.Run("click closeAndGomain", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ReplayedFinalLevelStillLeadsBackToTheStageMap()
	{
		using TestGame game = new TestGame();
		DataManager data = Open(game, "AchivmentScene", "GamePlay", d =>
		{
			d.BgSound = false;
			d.achivementBool[11] = true;
			d.currentStageNo = 12;
			d.currentLevelNo = 14;
		});
		// With achievement 12 already earned, back still returns to the stage map, and the spark
		// sits on the level that was replayed, Level12-15.
		game.Run("click BackClick", "wait 0.1");
		Assert.Equal("StageScene", Application.loadedLevelName);
		Assert.Equal("Level12-15", Find("LevelSpark(Clone)").transform.parent.name);
	}
}
