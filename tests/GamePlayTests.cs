// The GamePlay jobs driven by typed commands: the board, matching, hint, power-ups, stars and the
// end of a level, tutorial, story, pause and sound, ads, the in-game achievement grids and the debug
// controls. Boards are dealt from a seeded Random and read, never assumed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test boots a TestGame and plays through typed commands. It reads state through the static
/// instances of GameManeger, LevelManager, PatternHelper and DataManager, so the helpers below see
/// whichever game those instances point to at the time.
/// </summary>
public class GamePlayTests
{
	static GameManeger Gm { get { return GameManeger.instance; } }
	/// <summary>
	/// First throws InvalidOperationException when no object has that name, so a missing element
	/// fails the test at this lookup.
	/// </summary>
	static GameObject Find(string name) { return Engine.Objects().First(o => o.name == name); }
	/// <summary>
	/// Indexes the layer, then the row and column of that layer's tile array; the slot is returned
	/// whether or not its tile is still active.
	/// </summary>
	static GameObject Tile(int l, int r, int c) { return LevelManager.instance.tileInfo[l].tiles[r, c]; }
	static GameObject Tile(int[] t) { return Tile(t[0], t[1], t[2]); }
	/// <summary>
	/// A tile's face is the name of its first child; matches, hints, swaps and shuffles are all
	/// checked by comparing these names.
	/// </summary>
	static string Face(GameObject t) { return t.transform.GetChild(0).name; }
	/// <summary>
	/// The back sprite's name follows the tile's state: the tests expect "tileSelected" on a
	/// selected tile and "11" on every golden one.
	/// </summary>
	static string Back(GameObject t) { return t.GetComponent<SpriteRenderer>().sprite.name; }
	/// <summary>
	/// Cast walks each layer's 2D array row by row, and dropping inactive tiles leaves only what is
	/// still on the board (56 at the start of stage 0 level 1).
	/// </summary>
	static GameObject[] Tiles() { return LevelManager.instance.tileInfo.SelectMany(l => l.tiles.Cast<GameObject>()).Where(t => t.activeSelf).ToArray(); }
	static string Click(int[] t) { return "tile " + string.Join(" ", t); }

	// Every tile that takes a click: layer, row, column.
	static int[][] Open()
	{
		var info = LevelManager.instance.tileInfo;
		// Rows are fixed at four while columns come from the array's second dimension, so two 4 x
		// 8 layers give 64 candidates. A candidate is kept only when it is active in the hierarchy
		// and its collider is enabled.
		return Enumerable.Range(0, info.Count).SelectMany(l => Enumerable.Range(0, 4).SelectMany(r => Enumerable.Range(0, info[l].tiles.GetLength(1)).Select(c => new[] { l, r, c })))
			.Where(t => Tile(t).activeInHierarchy && Tile(t).GetComponent<BoxCollider2D>().enabled).ToArray();
	}

	// Two open tiles of one face, or null.
	static int[][] Pair() { return Open().GroupBy(t => Face(Tile(t))).Where(g => g.Count() > 1).Select(g => g.Take(2).ToArray()).FirstOrDefault(); }

	/// <summary>
	/// The 0.6 s wait lets the match play out; every click pair in these tests is followed by it
	/// before tiles or score are read.
	/// </summary>
	static void Match(TestGame game, int[][] p) { game.Run(Click(p[0]), Click(p[1]), "wait 0.6"); }

	// Matches open pairs while the clock runs (waiting out star popups) until three stars; with
	// rescue, a dead board is unblocked with shuffle, random remove and explode in turn.
	static void Greedy(TestGame game, bool rescue = false, int most = 99)
	{
		// Without rescue the list is empty, so the first board with no open pair breaks the loop.
		string[] ups = rescue ? new[] { "Shuffle", "RandomRemove", "ExplodePowerConfirmation" } : new string[0];
		// Every pass counts against most, whether it matches or buys a power-up. With most = 5, at
		// most five passes run, so at most five matches are made.
		for (int used = 0; Gm.timerBool && Gm.stars < 3 && most-- > 0; )
		{
			int[][] p = Pair();
			if (p != null) Match(game, p);
			else if (used == ups.Length) break;
			else
			{
				game.Run("click PowerupClicked", "click " + ups[used++], "click YesUsePowerUp", "wait 1");
				// After confirming, explode waits for a picked tile, so the first open tile is
				// clicked to finish it.
				if (Gm.explodeRunning) game.Run(Click(Open()[0]), "wait 0.6");
			}
			// A stopped clock with fewer than three stars means a popup is up; this polls in 0.1 s
			// steps for at most 5 s until the clock runs again.
			for (int i = 0; i < 50 && !Gm.timerBool && Gm.stars < 3; i++) game.Run("wait 0.1");
		}
	}

	// Opens GamePlay on saved progress (Ann's profile at stage / level with those coins), on a board
	// dealt from that seed, and waits out the deal.
	static TestGame Play(int stage, int level, int coins = 1000, Action<DataManager> progress = null, int seed = 0)
	{
		// The seed is set before the game is built, which is what lets Deal try seed after seed
		// for a different board.
		UnityEngine.Random.InitState(seed);
		TestGame game = new TestGame();
		game.Run("type UserName Ann", "click ProfileActive");
		// Progress is written into the data singleton and saved before GamePlay loads, so the
		// level opens at this stage, level and coin count.
		DataManager d = DataManager.instance;
		d.currentStageNo = stage;
		d.currentLevelNo = level;
		d.currentScore = coins;
		// This runs after stage, level and coins are set and before the save, so a callback can
		// change them or add more, as the traditional-tile and golden-count tests do.
		progress?.Invoke(d);
		d.Save();
		Application.LoadLevel("GamePlay");
		game.Run("wait 5");
		return game;
	}

	// Stage 0 `level` on the first seed whose board lets `play` succeed.
	static TestGame Deal(int level, int coins, Func<TestGame, bool> play, Action<DataManager> progress = null)
	{
		// Seeds 0 to 39 are tried in order. A game whose board fails play is disposed before the
		// next one, and if none succeeds the test fails naming the level.
		for (int seed = 0; seed < 40; seed++)
		{
			TestGame game = Play(0, level, coins, progress, seed);
			// The passing game is returned still open; the caller's using disposes it.
			if (play(game)) return game;
			game.Dispose();
		}
		throw new Exception("no board for level " + level);
	}

	static TestGame Win(int level, int coins = 0, Action<DataManager> progress = null, bool rescue = false)
	{
		return Deal(level, coins, g => { Greedy(g, rescue); return Gm.stars == 3; }, progress);
	}

	[Fact]
	public void PickedLevelIsDealtFromTheTableThenTheClockRuns()
	{
		UnityEngine.Random.InitState(0);
		using TestGame game = new TestGame();
		game.Run("type UserName Ann", "click ProfileActive");
		// Level index 1 is unlocked so its button can be clicked. The UI counts from one, so index
		// 1 shows as Level1-2 and "Egypt 1 - 2".
		DataManager.instance.unlock[0, 1] = true;
		DataManager.instance.Save();
		game.Run("click Play", "wait 0.1", "click Level1-2", "wait 3.2");
		// At 3.2 s the deal is still going: only a few tiles are out and the clock has not
		// started.
		Assert.InRange(Tiles().Length, 2, 8);
		Assert.False(Gm.timerBool);
		game.Run("wait 5");

		// Stage 0 level 1: 2 layers of 4 x 8, 6 golden pairs, every face in pairs.
		Assert.Equal(2, LevelManager.instance.tileInfo.Count);
		// Two 4 x 8 layers give 64 slots, and 56 of them hold tiles here.
		Assert.Equal(56, Tiles().Length);
		PatternHelper dealt = PatternHelper.instance;
		// Zip pairs the two lists by index, so each recorded pair is checked to share one face.
		Assert.All(dealt.pairFirstElement.Zip(dealt.pairSecondElement), p => Assert.Equal(Face(Tile(p.First.layerNum, p.First.i, p.First.j)), Face(Tile(p.Second.layerNum, p.Second.i, p.Second.j))));
		// Six golden pairs make twelve golden tiles.
		Assert.Equal(12, Tiles().Count(t => Face(t).EndsWith("Gold")));
		Assert.All(Tiles(), t => Assert.Equal(Face(t).EndsWith("Gold"), Back(t) == "11"));
		string shown = game.Run("show");
		Assert.Contains("LevelNo: Egypt 1 - 2", shown);
		Assert.Contains("NameAndLevelNo: Egypt Exhibit 1\nLevel 2", shown);
		Assert.Equal("Level_0", Find("Background").GetComponent<SpriteRenderer>().sprite.name);
		// The clock text must change over two seconds, showing the timer runs once the deal is
		// done.
		string time = Gm.timerText.text;
		game.Run("wait 2");
		Assert.NotEqual(time, Gm.timerText.text);
	}

	[Fact]
	public void OpenTilesOfOneFaceMatchForCoins()
	{
		// Step -4 puts flowers and seasons of different faces on the row ends of both layers.
		using TestGame game = Play(0, -4, 0, d => d.TraditionalTile = true);
		GameObject flower = Tile(0, 0, 0), season = Tile(0, 2, 7);
		// The two flowers carry different sprites (next assert) yet the same face name, which is
		// what lets them match.
		Assert.Equal(new[] { "Tile:Flower", "Tile:Flower", "Tile:Season", "Tile:Season" }, new[] { flower, Tile(1, 0, 6), season, Tile(1, 2, 1) }.Select(Face));
		Assert.NotEqual(flower.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite, Tile(1, 0, 6).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
		Assert.Equal("tile", Back(flower));

		// A covered and a side-blocked tile take no click.
		game.Run("tile 0 1 3", "tile 1 1 3");
		Assert.Equal("", Gm.currentSelected);
		// Clicking a tile of another face moves the selection: the flower loses the selected back
		// and the season takes it.
		game.Run("tile 0 0 0", "tile 0 2 7");
		Assert.Equal(("tile", "tileSelected"), (Back(flower), Back(season)));
		game.Run("tile 1 2 1", "wait 0.6");
		Assert.False(season.activeSelf || Tile(1, 2, 1).activeSelf);
		// Each plain match adds 10 coins, so two matches from zero give 20.
		Assert.Contains("Score: 10", game.Run("show"));
		Assert.Contains("Score: 20", game.Run("tile 0 0 0", "tile 1 0 6", "wait 0.6", "show"));
		Assert.False(flower.activeSelf);

		// Highlight dims tile (0,1,3), which took no click above, to alpha 0.7, while tile (0,1,0)
		// stays fully opaque.
		game.Run("click Highlight");
		Assert.Equal(0.7f, Tile(0, 1, 3).GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(1f, Tile(0, 1, 0).GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void HintLightsAnOpenPairAndSixMatchesRechargeIt()
	{
		GameObject[] lit = null;
		using TestGame game = Deal(1, 0, g =>
		{
			Assert.Contains("ShowHintCards [button]", g.Run("show"));
			g.Run("click ShowHintCards");
			// The hint lights a tile by activating its third child.
			lit = Tiles().Where(t => t.transform.GetChild(2).gameObject.activeSelf).ToArray();
			Greedy(g, false, 5);
			// A seed is kept only when the hint lit two tiles, the five greedy passes made five
			// matches, and an open pair remains for the recharging match below.
			return lit.Length == 2 && Gm.matchCount == 5 && Pair() != null;
		});
		Assert.Equal(Face(lit[0]), Face(lit[1]));
		Assert.All(lit, t => Assert.True(t.transform.GetChild(0).GetComponent<SetColliders>().open));
		string shown = game.Run("show");
		Assert.Contains("ShowHintCards [button, not interactable]", shown);
		// Five of the six matches toward the recharge are done, and 5 / 6 rounds to 0.83.
		Assert.Contains("HintSlider [slider] 0.83", shown);
		Assert.Contains("HintMsg: Hint charges after 6 matches.", game.Run("click HintNotChargedMsg", "show"));
		Assert.DoesNotContain("HintMsg", game.Run("wait 2", "show"));
		// The sixth match recharges the hint: the button turns interactable again and the slider
		// disappears.
		Match(game, Pair());
		shown = game.Run("show");
		Assert.Contains("ShowHintCards [button]", shown);
		Assert.DoesNotContain("HintSlider", shown);

		// A board with no open pair shows the no-match popup (power-ups can still help).
		using TestGame dead = Deal(3, 1000, g => { Greedy(g); return Pair() == null && Gm.timerBool; });
		shown = dead.Run("wait 2", "show");
		Assert.Contains("HintPopUpText: No more matches. Try a power up!", shown);
		Assert.Contains("ShowHintCards [button, not interactable]", shown);
		Assert.False(Gm.levelFailed);
	}

	[Fact]
	public void EachPowerUpAsksCostsFiveHundredAndRunsOnce()
	{
		using TestGame game = Play(0, 1, 5000);
		Assert.Contains("ConfirmText: Do you want to use Random Remove Pair Powerup for 500 Coins?", game.Run("click PowerupClicked", "click RandomRemove", "show"));
		game.Run("click NoDontUsePowerUp", "wait 1");
		// Declining costs nothing: the 5000 coins and all 56 tiles remain.
		Assert.Equal((5000, 56), (Gm.currentScore, Tiles().Length));

		// Random remove takes a pair with a tile on the top layer.
		Func<int> top = () => LevelManager.instance.tileInfo[1].tiles.Cast<GameObject>().Count(t => t.activeSelf);
		int before = top();
		game.Run("click PowerupClicked", "click RandomRemove", "click YesUsePowerUp", "wait 2.5");
		Assert.Equal((4500, 54), (Gm.currentScore, Tiles().Length));
		// The removed pair lowers the top-layer count by one or two, depending on whether both of
		// its tiles sat there.
		Assert.InRange(top(), before - 2, before - 1);
		// A used power-up is greyed out in the menu for the rest of the level.
		Assert.Contains("RandomRemove [button, not interactable]", game.Run("click PowerupClicked", "show"));

		// Explode takes the picked uncovered tile, even a side-blocked one, and its partner.
		Assert.Contains("Do you want to use Explode Powerup", game.Run("click ExplodePowerConfirmation", "show"));
		Assert.Contains("InfoText: Please Select One Tile To Explode", game.Run("click YesUsePowerUp", "wait 1", "show"));
		// This picks an open tile from the top layer's inner columns 2 to 5.
		int[] pick = Open().First(t => t[0] == 1 && t[2] > 1 && t[2] < 6);
		GameObject picked = Tile(pick);
		int same = Tiles().Count(t => Face(t) == Face(picked));
		game.Run(Click(pick), "wait 2.5");
		// The picked tile and one partner of its face are gone, so that face's count falls by two
		// and coins fall to 4000.
		Assert.Equal((4000, same - 2), (Gm.currentScore, Tiles().Count(t => Face(t) == Face(picked))));
		Assert.False(picked.activeSelf);

		// Shuffle redeals the rest, every face still in pairs.
		string[] faces = Tiles().Select(Face).ToArray();
		game.Run("click PowerupClicked", "click Shuffle", "click YesUsePowerUp", "wait 5");
		Assert.Equal((3500, 52), (Gm.currentScore, Tiles().Length));
		// The same 52 tiles in a different face order show a redeal, and an even count for every
		// face keeps each one matchable.
		Assert.NotEqual(faces, Tiles().Select(Face));
		Assert.All(Tiles().GroupBy(Face), g => Assert.Equal(0, g.Count() % 2));

		// Swap exchanges the faces of two picked top-layer tiles.
		Assert.Contains("InfoText: Please Select First Tile From Top Layer To Swap With Other", game.Run("click PowerupClicked", "click SwapPowerConfirmation", "click YesUsePowerUp", "show"));
		// Grouping by face and taking the first tile of two groups gives two top-layer tiles of
		// different faces, so the swap is visible.
		int[][] two = Open().Where(t => t[0] == 1).GroupBy(t => Face(Tile(t))).Take(2).Select(g => g.First()).ToArray();
		string a = Face(Tile(two[0])), b = Face(Tile(two[1]));
		game.Run(Click(two[0]), Click(two[1]), "wait 2");
		// Four power-ups at 500 each bring 5000 coins down to 3000.
		Assert.Equal((b, a, 3000), (Face(Tile(two[0])), Face(Tile(two[1])), Gm.currentScore));
		Assert.Contains("PowerupClicked [button, not interactable]", game.Run("show"));
		// With all four power-ups used, the coin message reports that instead of a coin shortage.
		Assert.Contains("PowerUpMsgText: You have used all power ups in this level.", game.Run("click NotEnoughCoins", "show"));
	}

	[Fact]
	public void ThreeStarsOpenTheArtifactsThenTheWinPopUpAndTheNextLevel()
	{
		using TestGame game = Win(1);
		// rest counts the plain tiles still on the board and matched the pairs cleared. For
		// example, 20 tiles left gives (56 - 20) / 2 = 18 pairs.
		int rest = Tiles().Count(t => !Face(t).EndsWith("Gold")), matched = (56 - Tiles().Length) / 2;
		// Golden pairs pay 50 and plain ones 10, so 18 pairs matched give 10 * 12 + 50 * 6 = 420.
		Assert.Equal(10 * (matched - 6) + 50 * 6, Gm.currentScore);
		string shown = game.Run("wait 2", "show");
		Assert.Contains("Star3 [toggle on, covered]", shown);
		Assert.Equal("scaleUp", Gm.achivementUnlockGo.GetComponent<Animator>().runtimeAnimatorController.name);
		Assert.True(Gm.homeButton.gameObject.activeSelf && !Gm.continueButton.gameObject.activeSelf);

		// +300 without power-ups, +500, +300 under three minutes, 20 a pair of plain tiles left.
		int score = Gm.currentScore;
		shown = game.Run("click CallWinPopUp", "wait 1", "show");
		// For example, with 8 plain tiles left the final score is the level score plus 1100 plus 4
		// * 20 = 80.
		Assert.Contains("FinalScore: " + (score + 1100 + rest / 2 * 20), shown);
		Assert.Contains("PowerUpRewardText: 300", shown);
		Assert.All(Gm.startsSprites, s => Assert.True(s.activeSelf));
		DataManager d = DataManager.instance;
		// The save holds three stars for level 1, unlocks level 2, counts six golden tiles for the
		// stage and stores the final coin total.
		Assert.Equal((3, true, 6, score + 1100 + rest / 2 * 20), (d.stars[0, 1], d.unlock[0, 2], d.sectionTotalGoldenTileCount[0], d.currentScore));
		Assert.Contains("LoadingSlider", game.Run("click NextLevel", "wait 1", "show"));
		Assert.Contains("LevelNo: Egypt 1 - 3", game.Run("wait 4", "show"));
	}

	[Fact]
	public void DeadBoardWithoutCoinsFailsWithItsReasonAndReplays()
	{
		using TestGame game = Deal(3, 0, g => { Greedy(g); g.Run("wait 3"); return Gm.levelFailed && Gm.stars < 2; });
		string shown = game.Run("show");
		Assert.Contains("WinTitle: Level Failed", shown);
		Assert.Contains("FailReason: No matched and you don’t have enough coins to buy power ups", shown);
		Assert.Contains("Replay [button]", shown);
		Assert.DoesNotContain("NextLevel", shown);
		// Replay reloads the same level, index 3, which is shown as "1 - 4".
		Assert.Contains("LevelNo: Egypt 1 - 4", game.Run("click Replay", "wait 4.5", "show"));
		Assert.Equal(3, DataManager.instance.currentLevelNo);
	}

	[Fact]
	public void DeadBoardAtTwoStarsStillPasses()
	{
		using TestGame game = Deal(2, 0, g => { Greedy(g); g.Run("wait 3"); return Gm.levelFailed && Gm.stars == 2; });
		string shown = game.Run("click CallWinPopUp", "wait 1", "show");
		Assert.Contains("WinTitle: Next Level Unlocked", shown);
		Assert.Contains("Replay [button]", shown);
		Assert.Equal((2, true), (DataManager.instance.stars[0, 2], DataManager.instance.unlock[0, 3]));
	}

	[Fact]
	public void TutorialStepsTeachThenLeadToTheFirstLevel()
	{
		UnityEngine.Random.InitState(0);
		using TestGame game = new TestGame();
		// A fresh profile that picks Level1-1 starts with the tutorial; the 8 s wait covers its
		// first deal.
		game.Run("type UserName Ann", "click ProfileActive", "click Play", "wait 0.1", "click Level1-1", "wait 8");
		string[] steps = { "Click The Matching Tiles To Clear Them And Earn 10 Coins.", "Flower and Season tiles match with any other tile of the same group.",
			"Clear All Tiles To Reveal And Collect Golden Tiles To Earn 50 Coins.", "Hint helps you by pointing out a matching pair.", "Each Power Up Usage Costs 500 Coins." };
		string[] done = { "Good Job", "Nice Job", "Very Good", "Good", "Let's Play, Detective!" };
		for (int step = 0; step < 5; step++)
		{
			// Tutorial steps run as levels -5 to -1, so step 0 is level -5 and step 4 is level -1.
			Assert.Equal(step - 5, DataManager.instance.currentLevelNo);
			Assert.Contains("TutorialInfoText: " + steps[step], game.Run("show"));
			if (step == 3)
			{
				// The board waits for the hint button.
				game.Run(Click(Pair()[0]), Click(Pair()[1]), "wait 0.6", "click ShowHintCards");
				// No tile is gone yet: the pair clicked before the hint was not cleared.
				Assert.Equal(56, Tiles().Length);
			}
			if (step == 4)
			{
				// The power-up button has two children. Two clicks on it hide the second child and
				// play scaleUp on the explanation.
				Assert.Equal(2, Find("PowerupClicked").transform.childCount);
				game.Run("click PowerupClicked", "click PowerupClicked");
				Assert.False(Find("PowerupClicked").transform.GetChild(1).gameObject.activeSelf);
				Assert.Equal("scaleUp", Gm.powerUpExplain.GetComponent<Animator>().runtimeAnimatorController.name);
			}
			Greedy(game);
			Assert.Contains("TutorialPopUpText: " + done[step], game.Run("wait 1", "show"));
			// NextTutorial appears only between steps; after the last step the skip button reads
			// Play and leads to level 1-1.
			if (step < 4) game.Run("click NextTutorial", "wait 5");
		}
		string shown = game.Run("show");
		Assert.Contains("SkipLabel: Play", shown);
		Assert.DoesNotContain("NextTutorial", shown);
		Assert.Contains("LevelNo: Egypt 1 - 1", game.Run("click SkipTutorial", "wait 5", "show"));
	}

	[Fact]
	public void StageStoryTypesItsLinesThenPlayResumes()
	{
		using TestGame game = Play(0, 0);
		Text story = Find("StoryText").GetComponent<Text>();
		Assert.Equal("Thank god you are here. The museum has been robbed! What are we going to do?", story.text);
		Assert.False(Gm.timerBool);
		const string second = " How about catching the thieves, you know? Just sayin, that is your job isn’t it?";
		game.Run("click Next");
		// StartsWith takes the expected prefix first, so this checks that the shown text is the
		// start of the new line while it is still typing.
		Assert.StartsWith(story.text, second);
		Assert.True(story.text.Length < second.Length);
		game.Run("wait 2");
		Assert.Equal(second, story.text);
		// Next while a longer line is still typing: only the new, shorter line is left.
		game.Run("click Next", "wait 0.1", "click Next", "wait 3");
		Assert.Equal("Tough nut to crack until I crack his nut. Then we will see.", story.text);
		// Three more Next clicks bring the story to its last line.
		for (int i = 0; i < 3; i++) game.Run("click Next", "wait 3");
		Assert.Equal("No police allowed in until I say so now. Let me investigate and see what I can find", story.text);
		// The last Next closes the story, starts the clock and records the story as shown for
		// stage 0 level 0.
		game.Run("click Next");
		Assert.True(Gm.timerBool && DataManager.instance.storyShown[0, 0]);
	}

	[Fact]
	public void LastLevelPlaysTheClosingStoryThenTheAchievements()
	{
		using TestGame game = Win(14, 5000, d => d.sectionTotalGoldenTileCount[0] = 70, true);
		Assert.Contains("AchievementTitle: Artifacts Found", game.Run("wait 2", "show"));
		game.Run("click CallWinPopUp", "wait 1");
		// Winning the last level moves progress to stage 1 level 0 and unlocks it.
		Assert.Equal((1, 0, true), (DataManager.instance.currentStageNo, DataManager.instance.currentLevelNo, DataManager.instance.unlock[1, 0]));
		Assert.Contains("StoryText: Yes, we found some of the loot!", game.Run("click NextLevel", "wait 1", "show"));
		game.Run("click Next", "wait 1");
		Assert.Equal("AchivmentScene", Application.loadedLevelName);
		Assert.True(DataManager.instance.achivementBool[0]);
	}

	[Fact]
	public void LastLevelShortOfThePackTargetEndsOnTheAchievementsThenMarksTheNextStage()
	{
		using TestGame game = Win(14, 5000, null, true);
		game.Run("wait 2", "click CallWinPopUp", "wait 1");
		// Without the preset count, stage 1 stays locked, although the closing story and the
		// achievements still play.
		Assert.False(DataManager.instance.unlock[1, 0]);
		Assert.Contains("StoryText: Yes, we found some of the loot!", game.Run("click NextLevel", "wait 1", "show"));
		game.Run("click Next", "wait 1");
		Assert.Equal("AchivmentScene", Application.loadedLevelName);
		Assert.True(DataManager.instance.achivementBool[0]);
		game.Run("click BackClick", "wait 1");
		// Back on the map, the level spark sits on Level2-1.
		Assert.Equal("Level2-1", Find("LevelSpark(Clone)").transform.parent.name);
	}

	[Fact]
	public void PauseStopsTheClockAndSoundTogglesActAtOnce()
	{
		using TestGame game = Play(0, 1);
		Assert.Contains("SoundManager [playing inGame]", game.Run("show"));
		string time = Gm.timerText.text;
		Assert.Contains("Continue [button]", game.Run("click Pause", "wait 2", "show"));
		Assert.Equal(time, Gm.timerText.text);
		Assert.Contains("SoundManager [playing inGame, muted]", game.Run("click MuteSound", "show"));
		game.Run("click MuteOtherSound");
		// MuteOtherSound mutes both the button and the popup sources, and both saved sound flags
		// end up false.
		Assert.True(Gm.buttonSound.mute && Gm.popUpSound.mute);
		Assert.Equal((false, false), (DataManager.instance.BgSound, DataManager.instance.OtherSound));
		Assert.DoesNotContain("Continue", game.Run("click Continue", "wait 2", "show"));
		Assert.NotEqual(time, Gm.timerText.text);
		// This calls the scene change directly; the music switches to Gui and stays muted.
		Gm.Function("LevelSelect");
		Assert.Contains("SoundManager [playing Gui, muted]", game.Run("wait 1", "show"));
	}

	[Fact]
	public void GoingToTheBackgroundMidLevelPausesUntilContinue()
	{
		using TestGame game = Play(0, 1);
		string time = Gm.timerText.text;
		// Going to the background opens the pause panel and holds the clock, just as the pause
		// button does.
		Assert.Contains("Continue [button]", game.Run("background", "wait 2", "show"));
		Assert.Equal(time, Gm.timerText.text);
		game.Run("click Continue", "wait 2");
		Assert.NotEqual(time, Gm.timerText.text);
	}

	[Fact]
	public void WinPopUpShowsTheCachedInterstitial()
	{
		using TestGame game = Win(1);
		game.Run("wait 21");
		Assert.True(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default));
		StringWriter log = new StringWriter();
		TextWriter error = Console.Error;
		// The stub Debug writes to Console.Error, so the log is captured by swapping that writer;
		// finally restores it even if Run throws.
		Console.SetError(log);
		try { game.Run("click CallWinPopUp", "wait 1"); }
		finally { Console.SetError(error); }
		Assert.Contains("Chartboost interstitial shown at Default", log.ToString());
		Assert.DoesNotContain("ame over", log.ToString());
		// Showing the interstitial uses it up.
		Assert.False(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default));
		game.Run("click LevelSelect", "wait 1");
		Assert.Equal("StageScene", Application.loadedLevelName);
	}

	[Fact]
	public void ArtifactsLightUpToTheLevelAndThePictureGridRevealsItsShareOnce()
	{
		using TestGame game = Win(1);
		Image[] artifacts = Find("Artifacts").transform.Cast<Transform>().Select(t => t.GetComponent<Image>()).ToArray();
		Assert.Equal(15, artifacts.Length);
		Assert.Equal("achievement_1", artifacts[0].sprite.name);
		Assert.All(artifacts, a => Assert.Equal(0.5f, a.color.a));
		game.Run("wait 2");
		// Artifacts light only up to the won level: indices 0 and 1 reach full alpha and index 2
		// stays at 0.5.
		Assert.Equal(new[] { 1f, 1f, 0.5f }, artifacts.Take(3).Select(a => a.color.a));

		Toggle[] cells = Find("PictureGrid").transform.Cast<Transform>().Select(t => t.GetComponent<Toggle>()).ToArray();
		Assert.Equal(78, cells.Length);
		Assert.All(cells, c => Assert.True(c.isOn));
		// Unlock reveals its share only once: after two clicks the pop count is 5 and exactly five
		// cells are off.
		game.Run("click Unlock", "click Unlock");
		Assert.Equal(5, DataManager.instance.achivmentPopCount[0]);
		Assert.Equal(5, cells.Count(c => !c.isOn));
		Assert.True(cells[5].isOn);
	}

	[Fact]
	public void ADealWithAnUnpairedTileShowsItsPairsAndLeavesThatTileOut()
	{
		using TestGame game = Play(0, 1);
		// One layer with three open cells: the last one placed has no partner.
		int[,] grid = new int[4, 8];
		grid[0, 0] = grid[1, 1] = grid[2, 2] = 2;
		PatternHelper.instance.CreateSolvablePattern(new[] { grid }, LevelManager.instance.tileInfo, true);
		game.Run("wait 2");
		// Three cells are recorded but only one pair is formed, and only those two tiles keep a
		// visible renderer.
		Assert.Equal((3, 1, 1), (PatternHelper.instance.layerCheck.Count, PatternHelper.instance.pairFirstElement.Count, PatternHelper.instance.pairSecondElement.Count));
		Assert.Equal(2, Tiles().Count(t => t.GetComponent<SpriteRenderer>().enabled));
	}

	[Fact]
	public void DebugControlsReloadTheLevelAndStepTheSampleLayout()
	{
		using TestGame game = Play(0, 1);
		ActiveCardInformationContainer first = PatternHelper.instance.layerCheck[0];
		string shown = game.Run("click click", "show");
		// Each entry is written into its layer's result text after five spaces.
		Assert.Contains("     " + first.val, PatternHelper.instance.resultingArr[first.layerNum].text);
		Assert.Contains("ResultingArr0:      2     3     3", shown);
		LevelManager before = LevelManager.instance;
		game.Run("click changeLevel", "wait 5");
		Assert.NotSame(before, LevelManager.instance);
		// changeLevel builds a new LevelManager, sets the "level" pref to 2 and deals a full
		// 56-tile board again.
		Assert.Equal((2, 56), (PlayerPrefs.GetInt("level", 0), Tiles().Length));
	}
}
