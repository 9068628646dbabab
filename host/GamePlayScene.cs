// The GamePlay scene: the board's makers (LevelManager first: GameManeger's Start reads what its
// Start builds), the game controller and its screen: HUD, power-up panel, popups, story and
// achievement panels, win popup, pause menu and loading screen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class GamePlayScene
{
	/// <summary>
	/// Build fills the fields of LevelManager, PatternHelper and GameManeger, then builds the
	/// canvas through the helpers below. Hud must run before Pause, because Pause adds a listener
	/// to the pause button that Hud creates. Objects created later are drawn later, which is what
	/// Commands.Covered depends on.
	/// </summary>
	public static void Build()
	{
		// Commands.Tile converts tile positions to screen points through Camera.main.
		Ui.Go("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		Ui.Go("Background").AddComponent<SpriteRenderer>().gameObject.AddComponent<SetBackgroundImage>();

		// The same two sprite objects are handed to both PatternHelper and GameManeger.
		Sprite tile = new Sprite("tile", 100, 100), golden = new Sprite("goldenTile", 100, 100);
		LevelManager level = Ui.Go("LevelManager").AddComponent<LevelManager>();
		level.tilePrefab = TilePrefab(tile);
		level.layer = Engine.Prefab("Layer");
		// tileInfo starts as an empty list. Commands.Show prints one grid for each entry it later
		// holds.
		level.tileInfo = new List<TileInfoContainer>();
		Ui.Go("GanarateLevel").AddComponent<GanarateLevel>();
		Ui.Go("LevelConstructor").AddComponent<LevelConstructor>().noOfTiles = 42;
		PatternHelper pattern = Ui.Go("PatternHelper").AddComponent<PatternHelper>();
		pattern.tile = tile;
		pattern.goldenTile = golden;
		pattern.animDelay = 0.1f;
		pattern.array = new Text[0];

		GameManeger gm = Ui.Go("GameManeger").AddComponent<GameManeger>();
		gm.tile = tile;
		gm.goldenTile = golden;
		gm.tileSelected = new Sprite("tileSelected", 100, 100);
		gm.glodenTileSelected = new Sprite("goldenTileSelected", 100, 100);
		gm.explodeSprite = new Sprite("explode", 100, 100);
		gm.show = new Text[0];
		Controllers(gm);
		Sounds(gm, Ui.Go("Sounds"));
		gm.selectedPrefab = Engine.Prefab("Selected");
		gm.selectedPrefab.AddComponent<SpriteRenderer>();
		// The star popup's clip calls StarBlast, then AchimentGrid at its end.
		gm.starGoPopUp = Engine.Prefab("StarPopUp");
		gm.starGoPopUp.AddComponent<SpriteRenderer>();
		// StarPopUpEvents reads this controller's length in Start, so the controller is set here,
		// while the prefab is being built.
		gm.starGoPopUp.AddComponent<Animator>().runtimeAnimatorController = Ui.Anim("starPopUp", 1.6f);
		gm.starGoPopUp.AddComponent<StarPopUpEvents>();

		GameObject canvas = Ui.Rect("Canvas");
		Hud(gm, level, pattern, canvas);
		PowerUps(gm, canvas);
		Popups(gm, canvas);
		Story(gm, canvas);
		Achievements(gm, canvas);
		WinPopUp(gm, canvas);
		Pause(gm, canvas);
		// The loading screen is created after the pause backdrop, so that backdrop never covers
		// it. It starts inactive.
		gm.LoadingScreen = Ui.Rect("LoadingScreen", canvas);
		Ui.Add<Image>("LoadingBackground", gm.LoadingScreen);
		gm.LoadingSlider = Ui.Add<Slider>("LoadingSlider", gm.LoadingScreen);
		gm.LoadingScreen.SetActive(false);
	}

	// Root: back, collider, animator; child 0 the face (SetColliders), 1 shadow, 2 hint glow, 3 blast.
	// The box is one step wide and under one layer's offset high, so a click hits only that tile.
	static GameObject TilePrefab(Sprite back)
	{
		GameObject tile = Engine.Prefab("Tile");
		tile.AddComponent<SpriteRenderer>().sprite = back;
		tile.AddComponent<BoxCollider2D>().size = new Vector2(0.35f, 0.19f);
		tile.AddComponent<Animator>();
		// Face is the child that Commands.Cell names for each tile in show.
		Ui.Go("Face", tile).AddComponent<SpriteRenderer>().gameObject.AddComponent<SetColliders>();
		Ui.Go("Shadow", tile).AddComponent<SpriteRenderer>();
		GameObject glow = Ui.Go("Glow", tile);
		glow.AddComponent<SpriteRenderer>();
		glow.AddComponent<Animator>();
		Ui.Go("Blast", tile).AddComponent<SpriteRenderer>().enabled = false;
		return tile;
	}

	static void Controllers(GameManeger gm)
	{
		gm.infoTextUp = Ui.Anim("infoTextUp");
		gm.infoTextAnim = Ui.Anim("infoTextAnim");
		gm.hintPopUpAnim = Ui.Anim("hintPopUpAnim", scale: Vector3.one);
		gm.scaleUp = Ui.Anim("scaleUp", scale: Vector3.one);
		gm.scaleDown = Ui.Anim("scaleDown", scale: Vector3.zero);
		gm.tileBlastGolden = Ui.Anim("tileBlastGolden");
		gm.tileBlastSimple = Ui.Anim("tileBlastSimple");
		gm.powerUpPopup = Ui.Anim("powerUpPopup", scale: Vector3.one);
		gm.storyAnimUp = Ui.Anim("storyAnimUp", scale: Vector3.one);
		gm.storyTransFadeIn = Ui.Anim("storyTransFadeIn", scale: Vector3.one);
		gm.powerUpSlideUp = Ui.Anim("powerUpSlideUp");
		gm.powerUpSlideDown = Ui.Anim("powerUpSlideDown");
		gm.infoUp = Ui.Anim("infoUp");
		gm.infoDown = Ui.Anim("infoDown");
		gm.goldenTileDestroy = Ui.Anim("goldenTileDestroy");
	}

	/// <summary>
	/// The clips are assigned to GameManeger fields. The named sources are created under the Sounds
	/// object.
	/// </summary>
	static void Sounds(GameManeger gm, GameObject parent)
	{
		gm.simpleTileClick = Ui.Clip("simpleTileClick", 0.3f);
		gm.goldenTileClicked = Ui.Clip("goldenTileClicked", 0.3f);
		gm.simpleDestroySound = Ui.Clip("simpleDestroy", 0.5f);
		gm.goldenDestroySound = Ui.Clip("goldenDestroy", 0.5f);
		gm.noMatchFoundSound = Ui.Clip("noMatchFound");
		gm.randomRemoveSound = Ui.Clip("randomRemove");
		gm.explodeSound = Ui.Clip("explode");
		gm.shuffleSound = Ui.Clip("shuffle", 0.2f);
		gm.swapSound = Ui.Clip("swap");
		gm.starBlastSound = Ui.Clip("starBlast");
		gm.levelClearSound = Ui.Clip("levelClear", 2);
		gm.levelFailedSound = Ui.Clip("levelFailed", 2);
		gm.buttonSound = Ui.Audio("ButtonSound", parent, Ui.Clip("buttonClick", 0.2f));
		gm.popUpSound = Ui.Audio("PopUpSound", parent, Ui.Clip("popUp", 0.3f));
		gm.cardClicked = Ui.Audio("CardClicked", parent);
		gm.cardDestroy = Ui.Audio("CardDestroy", parent);
		gm.PowerUpAS = Ui.Audio("PowerUpSound", parent);
		gm.hintAS = Ui.Audio("HintSound", parent, Ui.Clip("hint"));
		// StarBlastAS reuses gm.starBlastSound, which is why that clip has to be assigned earlier
		// in this method.
		gm.StarBlastAS = Ui.Audio("StarBlastSound", parent, gm.starBlastSound);
	}

	static void Hud(GameManeger gm, LevelManager level, PatternHelper pattern, GameObject canvas)
	{
		gm.levlNo = Ui.Text("LevelNo", canvas);
		Ui.Text("NameAndLevelNo", canvas).gameObject.AddComponent<NameAndLevelNo>();
		gm.timerText = Ui.Text("Timer", canvas, "00:00");
		gm.scoreText = Ui.Text("Score", canvas);
		gm.goldenTileCollected = Ui.Text("GoldenTiles", canvas);
		gm.pauseButton = Ui.Button("Pause", canvas);
		// The pause button starts non-interactable, so clicking it only reports that until game
		// code enables it.
		gm.pauseButton.interactable = false;
		gm.highlight = Ui.Toggle("Highlight", canvas, gm.Highlight, false);
		gm.heighlightInfo = Ui.Text("HighlightInfo", canvas, "Highlight greys the tiles you can't pick.");
		gm.heighlightInfo.gameObject.SetActive(false);

		// The hint button, its meter (shown while the hint charges; a press says so) and message.
		gm.hintButton = Ui.Button("ShowHintCards", canvas, gm.ShowHintCards);
		// The slider is created as a child of the HintNotChargedMsg button, and a click on that
		// button calls gm.HintNotChargedMsg.
		gm.HintSlider = Ui.Add<Slider>("HintSlider", Ui.Button("HintNotChargedMsg", canvas, gm.HintNotChargedMsg).gameObject);
		gm.hintMsg = Ui.Text("HintMsg", canvas, "Hint charges after 6 matches.").gameObject;

		// The golden-pair stars and their blasts.
		gm.starContainer = Ui.Rect("StarContainer", canvas);
		// Star i + 1 is a toggle inside StarContainer, and starBlast[i] is its blast object on the
		// canvas.
		gm.starBlast = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			Ui.Toggle("Star" + (i + 1), gm.starContainer);
			gm.starBlast[i] = Ui.Rect("StarBlast" + (i + 1), canvas);
		}
		gm.starParant = Ui.Rect("StarParent", canvas).transform;

		gm.info = Ui.Rect("Info", canvas);
		gm.info.AddComponent<Animator>();
		Ui.Text("InfoText", gm.info);
		gm.infoTxtGO = Ui.Rect("InfoTxt", canvas);
		gm.infoTxtGO.AddComponent<Animator>();
		gm.tutotialTextInfoGo = Ui.Rect("TutorialInfo", canvas);
		Ui.Text("TutorialInfoText", gm.tutotialTextInfoGo);
		gm.tutorialPowerupCollider = Ui.Rect("TutorialPowerupCollider", canvas);

		// The debug controls the scripts carry.
		level.chnageLevel = Ui.Button("changeLevel", canvas, level.changeLevel);
		level.create0 = Ui.Button("create0", canvas);
		Ui.Button("click", canvas, pattern.click);
		// resultingArr holds the texts ResultingArr0 to ResultingArr2, in that order.
		pattern.resultingArr = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			pattern.resultingArr[i] = Ui.Text("ResultingArr" + i, canvas);
		}
	}

	// The power-up button (child 0: the not-ready mark, which says why) and its sliding panel.
	// Random remove and shuffle ask as ExplodePowerConfirmation / SwapPowerConfirmation do.
	static void PowerUps(GameManeger gm, GameObject canvas)
	{
		gm.powerUp = Ui.Button("PowerupClicked", canvas, gm.PowerupClicked);
		// The lambda hands NotEnoughCoins its message. As the power-up button's child, this
		// control is hidden or covered along with that button.
		Ui.Button("NotEnoughCoins", gm.powerUp.gameObject, () => gm.NotEnoughCoins("You need 500 coins to use a power up."));
		gm.powerUpMsg = Ui.Rect("PowerUpMsg", canvas);
		Ui.Text("PowerUpMsgText", gm.powerUpMsg);
		gm.powerUpExplain = Ui.Panel("PowerUpExplain", canvas);

		gm.powerUpContainerGO = Ui.Rect("PowerUpContainer", canvas);
		gm.powerUpContainerGO.AddComponent<Animator>();
		gm.powerUpPanal = Ui.Rect("PowerUpPanel", gm.powerUpContainerGO);
		// Ask passes the number written here on to ConfirmPowerup.
		gm.randomRemoveButton = Ui.Button("RandomRemove", gm.powerUpPanal, () => Ask(gm, 1));
		gm.explodeToggle = Ui.Toggle("ExplodePowerConfirmation", gm.powerUpPanal, gm.ExplodePowerConfirmation);
		gm.shuffleButton = Ui.Button("Shuffle", gm.powerUpPanal, () => Ask(gm, 3));
		gm.swapToggle = Ui.Toggle("SwapPowerConfirmation", gm.powerUpPanal, gm.SwapPowerConfirmation);
		// Each of the four panel controls gets its own NotReady child.
		foreach (Selectable s in new Selectable[] { gm.randomRemoveButton, gm.explodeToggle, gm.shuffleButton, gm.swapToggle })
		{
			Ui.Rect("NotReady", s.gameObject);
		}
		gm.powerUpPanal.SetActive(false);
	}

	/// <summary>
	/// Ask runs PowerupClicked, then ConfirmPowerup, then points the confirmation panel's Animator
	/// at scaleUp and opens the pause menu. The pause collider is a backdrop created after the HUD
	/// and panels, so while it is up they are covered. The menu, created after the collider, stays
	/// reachable.
	/// </summary>
	static void Ask(GameManeger gm, int powerUp)
	{
		gm.PowerupClicked();
		gm.ConfirmPowerup(powerUp);
		// The confirm text's parent is the ConfirmPopUp panel that Pause builds.
		gm.powerUpConfirmationtext.transform.parent.GetComponent<Animator>().runtimeAnimatorController = gm.scaleUp;
		gm.pauseCollider.SetActive(true);
		gm.pauseMenu.SetActive(true);
	}

	// The no-match popup (child 1 closes it) and the tutorial popup (0 text, 1 Skip / Play, 2 Next).
	static void Popups(GameManeger gm, GameObject canvas)
	{
		gm.hintPopUp = Ui.Panel("HintPopUp", canvas);
		Ui.Text("HintPopUpText", gm.hintPopUp, "No more matches. Try a power up!");
		// Closing the popup just deactivates it and does not go through GameManeger.
		Ui.Button("CloseHintPopUp", gm.hintPopUp, () => gm.hintPopUp.SetActive(false));
		gm.hintPopUp.SetActive(false);

		gm.tutorialPopUp = Ui.Panel("TutorialPopUp", canvas);
		Ui.Text("TutorialPopUpText", gm.tutorialPopUp);
		Ui.Text("SkipLabel", Ui.Button("SkipTutorial", gm.tutorialPopUp, gm.SkipTutorial).gameObject, "Skip");
		Ui.Button("NextTutorial", gm.tutorialPopUp, gm.NextTutorial);
		gm.tutorialPopUp.SetActive(false);
	}

	// The fade behind the story and the story panel: the line, the speaker and Next.
	static void Story(GameManeger gm, GameObject canvas)
	{
		// The fade is a backdrop. While it is on screen with its Image enabled, everything created
		// before it is covered. The story panel, created after it, stays reachable.
		gm.storyTransGO = Ui.Panel("StoryTrans", canvas);
		gm.storyTransGO.AddComponent<Image>();
		gm.storyTransGO.AddComponent<Backdrop>();
		gm.storyGo = Ui.Panel("StoryPanel", canvas);
		AutoType type = gm.storyGo.AddComponent<AutoType>();
		// AutoType receives the Animators of both panels, plus the controllers that take them down
		// and fade them out.
		type.storyPanel = gm.storyGo.GetComponent<Animator>();
		type.storyTran = gm.storyTransGO.GetComponent<Animator>();
		type.storyAnimDown = Ui.Anim("storyAnimDown", scale: Vector3.zero);
		type.storyTransFadeOut = Ui.Anim("storyTransFadeOut", scale: Vector3.zero);
		type.textGO = Ui.Text("StoryText", gm.storyGo).gameObject;
		type.personImg = Ui.Add<Image>("Person", gm.storyGo);
		type.policman = new Sprite("policman", 100, 100);
		type.detective = new Sprite("detective", 100, 100);
		Ui.Button("Next", gm.storyGo, type.Next);
		gm.skip = Ui.Rect("Skip", gm.storyGo);
	}

	// The panel of a first three-star clear: the stage's artifacts (Achiv; child 1 its title), its
	// picture grid, Unlock for this level's share of it, and on to the win popup.
	static void Achievements(GameManeger gm, GameObject canvas)
	{
		gm.achivementUnlockGo = Ui.Panel("AchievementPanel", canvas);
		Achiv achiv = Ui.Add<Achiv>("Artifacts", gm.achivementUnlockGo);
		achiv.noOfAchivment = 15;
		achiv.spriteObj = Engine.Prefab("Artifact");
		achiv.spriteObj.AddComponent<RectTransform>();
		achiv.spriteObj.AddComponent<Image>();
		Ui.Text("AchievementTitle", gm.achivementUnlockGo, "Artifact Found");

		GameObject grid = Ui.Rect("PictureGrid", gm.achivementUnlockGo);
		grid.AddComponent<GridLayoutGroup>();
		AchivemnetGridIngame pictures = grid.AddComponent<AchivemnetGridIngame>();
		// The 78 cells in 13 columns make 6 full rows.
		pictures.numberOfObj = 78;
		pictures.columnCount = 13;
		pictures.tint = new Sprite("tint", 100, 100);
		pictures.cellPrefab = Engine.Prefab("Cell");
		pictures.cellPrefab.AddComponent<RectTransform>();
		pictures.cellPrefab.AddComponent<Toggle>();
		// Each cell is a Toggle with a Picture image, and the Picture has a Tint image as its
		// child.
		Ui.Add<Image>("Tint", Ui.Add<Image>("Picture", pictures.cellPrefab).gameObject);
		Ui.Button("Unlock", gm.achivementUnlockGo, pictures.Unlock);
		Ui.Button("CallWinPopUp", gm.achivementUnlockGo, gm.CallWinPopUp);
	}

	// Children read by index: 0 title, 2 hidden on a win, 3 Replay (shown at two stars and on a
	// fail, then in NextLevel's place at 4), 13 the fail reason; a fail keeps 0, 2, 3, 5 and 6.
	static void WinPopUp(GameManeger gm, GameObject canvas)
	{
		// The order of these calls gives the child indices in the comment above: WinTitle, Frame,
		// FailImage, Replay, NextLevel, WinStars, LevelSelect, the four rewards, NextPackUnLock,
		// FinalScore, and FailReason at 13. Inserting or moving a line shifts those indices.
		GameObject win = gm.gameWinPopUp = Ui.Panel("WinPopUp", canvas);
		Ui.Text("WinTitle", win, "Level Complete");
		Ui.Add<Image>("Frame", win);
		Ui.Add<Image>("FailImage", win);
		gm.replayButton = Ui.Button("Replay", win, () => gm.Function("Replay"));
		gm.replayButton.gameObject.SetActive(false);
		gm.nextButton = Ui.Button("NextLevel", win, gm.NextLevel);
		gm.starHolders = Ui.Rect("WinStars", win).transform;
		gm.startsSprites = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			gm.startsSprites[i] = Ui.Rect("WinStar" + (i + 1), gm.starHolders.gameObject);
			gm.startsSprites[i].AddComponent<Animator>().enabled = false;
			Ui.Rect("Shine", gm.startsSprites[i]).AddComponent<Animator>();
		}
		Ui.Button("LevelSelect", win, () => gm.Function("LevelSelect"));
		gm.timerReward = Reward("TimerReward", win);
		gm.powerUpReward = Reward("PowerUpReward", win);
		// Reward disables each Animator, but this one is turned back on. Its zero scale keeps it
		// and its PowerPopUpFalse button hidden until the scale changes.
		gm.powerUpReward.GetComponent<Animator>().enabled = true;
		gm.powerUpReward.transform.localScale = Vector3.zero;
		Ui.Button("PowerPopUpFalse", gm.powerUpReward, gm.PowerPopUpFalse);
		gm.perfectBonus = Reward("PerfectBonus", win);
		gm.TileBonus = Reward("TileBonus", win);
		Ui.Button("NextPackUnLock", win, gm.NextPackUnLock);
		gm.finalScoreText = Ui.Text("FinalScore", win);
		Ui.Text("FailReason", win).gameObject.SetActive(false);
	}

	/// <summary>
	/// Each reward is a rect with a disabled Animator and a text named after it plus "Text".
	/// </summary>
	static GameObject Reward(string name, GameObject parent)
	{
		GameObject reward = Ui.Rect(name, parent);
		reward.AddComponent<Animator>().enabled = false;
		Ui.Text(name + "Text", reward);
		return reward;
	}

	// Pause opens the pause screen (Continue; Home once three stars are won; music and sound);
	// the power-up question sits in the same menu.
	static void Pause(GameManeger gm, GameObject canvas)
	{
		// The collider is created after every canvas piece built above it. While it is up, those
		// pieces are covered, and the menu and loading screen created after it stay reachable.
		gm.pauseCollider = Ui.Rect("PauseCollider", canvas);
		gm.pauseCollider.AddComponent<Image>();
		gm.pauseCollider.AddComponent<Backdrop>();
		gm.pauseMenu = Ui.Rect("PauseMenu", canvas);
		gm.pauseScreen = Ui.Panel("PauseScreen", gm.pauseMenu);
		// This adds a listener to the button made in Hud, so Hud must already have run.
		gm.pauseButton.onClick.AddListener(() => ShowPause(gm, true));
		gm.continueButton = Ui.Button("Continue", gm.pauseScreen, () => ShowPause(gm, false));
		gm.homeButton = Ui.Button("Home", gm.pauseScreen, () => gm.Function("Home"));
		// Both music fields point to the same toggle.
		gm.music = gm.Music = Ui.Toggle("MuteSound", gm.pauseScreen, gm.MuteSound);
		gm.sound = Ui.Toggle("MuteOtherSound", gm.pauseScreen, gm.MuteOtherSound);
		Ui.Button("SoundOnOff", gm.pauseScreen, gm.SoundOnOff);

		GameObject confirm = Ui.Panel("ConfirmPopUp", gm.pauseMenu);
		gm.powerUpConfirmationtext = Ui.Text("ConfirmText", confirm);
		// Yes and No each run GameManeger's handler first, then close the menu and backdrop.
		Ui.Button("YesUsePowerUp", confirm, () => { gm.YesUsePowerUp(); CloseMenu(gm); });
		Ui.Button("NoDontUsePowerUp", confirm, () => { gm.NoDontUsePowerUp(); CloseMenu(gm); });
		// The collider and menu start hidden, and Ask or ShowPause brings them up.
		gm.pauseCollider.SetActive(false);
		gm.pauseMenu.SetActive(false);
	}

	/// <summary>
	/// SwitchTimer is called on opening and closing alike. The scale controller and both objects
	/// then follow on.
	/// </summary>
	static void ShowPause(GameManeger gm, bool on)
	{
		gm.SwitchTimer();
		gm.pauseScreen.GetComponent<Animator>().runtimeAnimatorController = on ? gm.scaleUp : gm.scaleDown;
		gm.pauseMenu.SetActive(on);
		gm.pauseCollider.SetActive(on);
	}

	/// <summary>
	/// CloseMenu undoes what Ask does to the confirmation panel and the menu, and it does not call
	/// SwitchTimer.
	/// </summary>
	static void CloseMenu(GameManeger gm)
	{
		gm.powerUpConfirmationtext.transform.parent.GetComponent<Animator>().runtimeAnimatorController = gm.scaleDown;
		gm.pauseMenu.SetActive(false);
		gm.pauseCollider.SetActive(false);
	}
}

/// <summary>
/// The star popup's animation events: the blast halfway through its clip, AchimentGrid at its end.
/// </summary>
public class StarPopUpEvents : MonoBehaviour
{
	/// <summary>
	/// The animator's controller length times both calls. For example, a length of 2 gives Blast at
	/// 1 s and End at 2 s.
	/// </summary>
	void Start()
	{
		float length = GetComponent<Animator>().runtimeAnimatorController.length;
		Invoke("Blast", length / 2);
		Invoke("End", length);
	}

	void Blast()
	{
		GameManeger.instance.StarBlast();
	}

	void End()
	{
		GameManeger.instance.AchimentGrid();
	}
}
