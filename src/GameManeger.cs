/*
 * Runs one level of a layered tile-matching board. Start reads the current stage and level from
 * DataManager. Update turns clicks into tile selections. When two picked tiles share a child name,
 * PlayAnimation starts their clear effect and the endless SetFalse coroutine hides both half a
 * second later. Tile grids come from LevelManager.tileInfo, one 2D array per layer, and pair
 * bookkeeping comes from PatternHelper's parallel first and second element lists, which Swap and
 * Shuffle rewrite. SlowUpdate is scheduled with Invoke after most actions and refreshes hints, the
 * coin gate and the no-moves check. Golden pairs removed decide stars, the win or fail popup,
 * saving and unlocking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using System;

/// <summary>
/// A single scene-level component; its static instance field is how it is reached, and NextLevel
/// even reads its own story fields through that field.
/// </summary>
public class GameManeger : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it holds whichever GameManeger woke last in the scene.
    /// </summary>
    public static GameManeger instance;
    public Button pauseButton;
    public GameObject tutorialPowerupCollider;
    public GameObject powerUpMsg;
    public Text powerUpConfirmationtext;
    /// <summary>
    /// Id of the power-up waiting for confirmation: ConfirmPowerup stores 1 to 4 here,
    /// YesUsePowerUp dispatches on it, and both YesUsePowerUp and NoDontUsePowerUp reset it to 0.
    /// </summary>
    public int powerUpCount;
    public GameObject skip;
    public GameObject LoadingScreen;
    public Slider LoadingSlider;
    public GameObject hintMsg;
    public GameObject powerUpExplain;
    private Sprite backgroundSprite;
    public Text levlNo;
    public Text heighlightInfo;

    public AudioSource buttonSound;
    public AudioSource popUpSound;
    public AudioSource cardClicked;
    public AudioSource cardDestroy;
    public AudioSource PowerUpAS;
    public AudioSource hintAS;
    public AudioSource StarBlastAS;

    public AudioClip simpleTileClick;
    public AudioClip goldenTileClicked;

    public AudioClip simpleDestroySound;
    public AudioClip goldenDestroySound;
    public AudioClip noMatchFoundSound;
    public AudioClip randomRemoveSound;
    public AudioClip explodeSound;
    public AudioClip shuffleSound;
    public AudioClip swapSound;
    public AudioClip starBlastSound;
    public AudioClip levelClearSound;
    public AudioClip levelFailedSound;

    public Sprite explodeSprite;
    public Text[] show;
    public Text goldenTileCollected;
    public GameObject tutotialTextInfoGo;
    public Text tutotialTextInfoTxt;

    public GameObject tutorialPopUp;
    public GameObject pauseCollider;
    public GameObject pauseMenu;
    public GameObject pauseScreen;

    public GameObject starContainer;
    public GameObject powerUpPanal;
    public Slider HintSlider;
    /// <summary>
    /// Copied from LevelManager at Start; the live remaining count is
    /// LevelManager.noOfGoldenTilePair, which SetWinPopUp decrements.
    /// </summary>
    public int noOfGoldenPairs;

    public RuntimeAnimatorController infoTextUp;
    public RuntimeAnimatorController infoTextAnim;
    public RuntimeAnimatorController hintPopUpAnim;
    public RuntimeAnimatorController scaleUp;
    public RuntimeAnimatorController scaleDown;
    public RuntimeAnimatorController tileBlastGolden;
    public RuntimeAnimatorController tileBlastSimple;
    public RuntimeAnimatorController powerUpPopup;
    public RuntimeAnimatorController storyAnimUp;
    public RuntimeAnimatorController storyTransFadeIn;
    public RuntimeAnimatorController powerUpSlideUp;
    public RuntimeAnimatorController powerUpSlideDown;
    public RuntimeAnimatorController infoUp;
    public RuntimeAnimatorController infoDown;
    public RuntimeAnimatorController goldenTileDestroy;

    public GameObject gameWinPopUp;
    public GameObject starGoPopUp;
    public GameObject hintPopUp;
    public GameObject[] starBlast;
    public GameObject selectedPrefab;
    public GameObject storyGo;
    public GameObject storyTransGO;
    public GameObject achivementUnlockGo;
    public GameObject powerUpContainerGO;
    public GameObject infoTxtGO;
    /// <summary>
    /// Parallel scratch lists for RemoveRandomPair: entry n of findPair and entry n of findPair2
    /// are the two halves of one PatternHelper pair whose first half is active on the top layer;
    /// both are cleared once a pair is taken.
    /// </summary>
    public List<ActiveCardInformationContainer> findPair = new List<ActiveCardInformationContainer>();
    public List<ActiveCardInformationContainer> findPair2 = new List<ActiveCardInformationContainer>();
    public Transform starParant;
    public Transform starHolders;
    public GameObject timerReward;
    public GameObject powerUpReward;
    public GameObject perfectBonus;
    public GameObject TileBonus;
    public GameObject[] startsSprites;
    public Text finalScoreText;
    /// <summary>
    /// FindHintCard fills nameOfGO with the child names of open, active tiles in scan order, and
    /// tilePair with the tile objects at the same indices; SearchPair and SearchPair2 rely on those
    /// indices lining up.
    /// </summary>
    public List<string> nameOfGO = new List<string>();
    public List<string> nameOfGO2 = new List<string>();
    public List<GameObject> tilePair = new List<GameObject>();
    /// <summary>
    /// Shuffle sorts every active tile into open or closed by LevelManager's openTile flag, as
    /// containers holding its layer and grid position, then turns both lists into the map it passes
    /// to PatternHelper.
    /// </summary>
    public List<ActiveCardInformationContainer> open = new List<ActiveCardInformationContainer>();
    public List<ActiveCardInformationContainer> closed = new List<ActiveCardInformationContainer>();
    /// <summary>
    /// Instantiated hidden at Start; a match pushes its sorting order to -1.
    /// </summary>
    public GameObject selectedGO;
    /// <summary>
    /// The two tiles being compared or acted on. In normal play currentGo is the latest click and
    /// prevGo the one before it; swap, explode and random remove overwrite both, and PlayAnimation
    /// and SetFalse act on whatever they hold at the time.
    /// </summary>
    public GameObject prevGo;
    public GameObject currentGo;
    /// <summary>
    /// Child names of the tiles in prevGo and currentGo; equal names on two different objects is
    /// what Update treats as a match.
    /// </summary>
    public string previousSelected;
    public string currentSelected;
    public Sprite tile;
    public Sprite tileSelected;
    public Sprite goldenTile;
    public Sprite glodenTileSelected;
    /// <summary>
    /// Progress toward a free hint, counted only while the hint button is disabled; reaching six
    /// adds one to hintCount and sets this back to 0.
    /// </summary>
    public int matchCount;
    public int hintCount;

    public Button hintButton;
    public Button randomRemoveButton;
    public Button shuffleButton;
    public Toggle explodeToggle;
    public Toggle swapToggle;
    public Toggle highlight;
    public Toggle sound;
    public Toggle Music;
    public Button homeButton;
    public Button nextButton;
    public Button continueButton;
    public Button replayButton;
    public Animator gameWinPopoUpAnim;
    public Animator storyAnim;
    public Animator storyTransAnim;
    public Animator achivmentUnlockAnim;
    /// <summary>
    /// Tiles picked so far while a swap is running, 0 or 1 between clicks; SwapSprites and a
    /// cancelled swap both reset it to 0.
    /// </summary>
    private int selectionCount;
    /// <summary>
    /// Drawn at Start and in Shuffle with Random.Range(4, tileImg.Length), whose upper bound is
    /// excluded, then stepped by Next.
    /// </summary>
    private int nextValue;
    public GameObject info;
    public Text infoMsg;
    public Text timerText;
    public Text scoreText;
    public int currentScore;
    public Button powerUp;
    /// <summary>
    /// Seconds of play, grown in Update only while timerBool is true; the clock text is derived
    /// from it and Rewards reads it for the time bonus.
    /// </summary>
    float timer;
    private int seconds;
    private int minutes;
    /// <summary>
    /// Golden pairs hidden so far by SetFalse; SetWinPopUp compares this running count with
    /// LevelManager's star thresholds.
    /// </summary>
    private int goldenPairsRemoved;

    /// <summary>
    /// timerBool both runs the clock and gates every tile-click branch in Update. The four used
    /// flags stop each power-up from being bought twice. matched is raised by PlayAnimation and
    /// lowered by SetFalse after the tiles are hidden, and it blocks new clicks in between. find
    /// and matchedFound carry results out of SearchPair and SearchPair2. levelFailed keeps
    /// SlowUpdate from scheduling LevelFailed again.
    /// </summary>
    public bool timerBool,
                powerUpUsed,
                randomRemovePowerUpUsed,
                explodePowerUpUsed,
                shufflePowerUpUsed,
                swapPowerUpUsed,
                find,
                matchedFound,
                hintClicked,
                matched,
                selected,
                paused,
                levelFailed;

    /// <summary>
    /// Count of active non-golden tiles that Rewards adds up for the leftover-tile bonus.
    /// </summary>
    private int remainingNormalTileForBonus;

    /// <summary>
    /// Set while Swap or Explode waits for tile clicks. Update routes clicks to the swap or explode
    /// branch by these flags, and SlowUpdate and CheckCoins hold back the hint popup and the
    /// power-up button while either is set.
    /// </summary>
    public bool swapRunning,
                explodeRunning,
                shuffleRunning;

    public int stageNo;
    public int levelNo;
    public int stars;
    /// <summary>
    /// Counts presses of the power-up button; odd counts slide the panel down and show it, even
    /// counts slide it up and hide it.
    /// </summary>
    public int powerUpcilckedCount;
    public bool tutorialMode;

    public Toggle music;
    public bool lastLevel;
    public bool lastPack;

    public bool highlightOpenTiles;
    private bool inAchivment = false;

    /// <summary>
    /// Raised by UnlockNextLevel when a clear jumps to the next stage; NextLevel then opens
    /// StageScene instead of reloading the game scene.
    /// </summary>
    public bool targetComplete;
    private bool shuffleTried;
    /// <summary>
    /// Text buffer reused by ShowArray for one layer at a time.
    /// </summary>
    private string gridText;
    /// <summary>
    /// True while GameObjectSetActiveFalse is waiting, so HintNotChargedMsg and NotEnoughCoins do
    /// not stack messages.
    /// </summary>
    public bool isRunning;

    /// <summary>
    /// Publishes the singleton in Awake, which Unity runs for scene objects before any Start, so
    /// other components can read instance from their own Start.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Builds the level's UI state from DataManager. A negative currentLevelNo is a tutorial step:
    /// the level label reads Tutorial, hint progress is hidden, the power-up button stays off
    /// except on step -1, and TutorialInstructions sets that step's text. Otherwise the label joins
    /// the pack name and the one-based level, e.g. stage 2, level 4 gives India 1 - 5.
    /// </summary>
    void Start()
    {
        tutorialPowerupCollider.SetActive(false);
        // The instruction text is always taken from the first child of its panel, replacing
        // whatever the inspector held.
        tutotialTextInfoTxt = tutotialTextInfoGo.transform.GetChild(0).GetComponent<Text>();
        skip.SetActive(false);
        powerUpMsg.SetActive(false);

        // hide not ready logo
        randomRemoveButton.transform.GetChild(0).gameObject.SetActive(false);
        explodeToggle.transform.GetChild(0).gameObject.SetActive(false);
        shuffleButton.transform.GetChild(0).gameObject.SetActive(false);
        swapToggle.transform.GetChild(0).gameObject.SetActive(false);
        powerUp.transform.GetChild(0).gameObject.SetActive(false);

        hintMsg.SetActive(false);

        // The highlight tip stays visible until Highlight first runs and stores key a in
        // PlayerPrefs; after that it never shows again.
        if (!PlayerPrefs.HasKey("a"))
        {
            heighlightInfo.gameObject.SetActive(true);
        }
        //setting name
        if (DataManager.instance.currentLevelNo < 0)
        {
            levlNo.text = "Tutorial";
            tutorialMode = true;
            tutorialPopUp.SetActive(true);
            tutotialTextInfoGo.SetActive(true);
            goldenTileCollected.text = "0";
            HintSlider.transform.parent.gameObject.SetActive(false);
            powerUp.interactable = false;
            // Steps below -1 leave the power-up button disabled; only step -1 enables it, hides
            // the info text and turns on tutorialPowerupCollider.
            if (DataManager.instance.currentLevelNo < -1)
            {

            }
            else if (DataManager.instance.currentLevelNo == -1)
            {
                powerUp.interactable = true;
                infoTxtGO.SetActive(false);
                tutorialPowerupCollider.SetActive(true);
            }
            TutorialInstructions();
        }
        else
        {
            tutotialTextInfoGo.SetActive(false);
            tutorialPopUp.SetActive(false);
            levlNo.text = this.packName(DataManager.instance.currentStageNo) + " - " + (DataManager.instance.currentLevelNo + 1);
        }


        // Starts background music, then applies the saved settings: each toggle mirrors its
        // DataManager flag and each mute is the inverse of its toggle.
        SoundManager._instance.Play();
        music.isOn = DataManager.instance.BgSound;
        SoundManager._instance.bgSound.mute = !music.isOn;
        sound.isOn = DataManager.instance.OtherSound;
        buttonSound.mute = !sound.isOn;

        // Records this scene as current and saves at once, so stored progress points at the level
        // just entered.
        DataManager.instance.currentSceneName = Application.loadedLevelName;
        DataManager.instance.Save();

        //star blast grid
        for (int i = 0; i < starContainer.transform.childCount; i++)
        {
            // starBlast is indexed by the container's child count, so it needs at least as many
            // entries as starContainer has children.
            starContainer.transform.GetChild(i).GetComponent<Toggle>().isOn = false;
            starBlast[i].SetActive(false);
        }
        // Home is shown only once three stars are reached; SetWinPopUp turns it on.
        homeButton.gameObject.SetActive(false);
        storyAnim = storyGo.GetComponent<Animator>();
        storyTransAnim = storyTransGO.GetComponent<Animator>();
        achivmentUnlockAnim = achivementUnlockGo.GetComponent<Animator>();
        // Field copies of stage and level; UnlockNextLevel advances these copies before writing
        // them back to DataManager.
        stageNo = DataManager.instance.currentStageNo;
        levelNo = DataManager.instance.currentLevelNo;
        nextValue = UnityEngine.Random.Range(4, LevelConstructor.instance.tileImg.Length);
        selectedGO = Instantiate(selectedPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        selectedGO.SetActive(false);
        // SetFalse loops for the whole scene and polls matched each frame; loadAdcor keeps ads
        // cached every twenty seconds.
        StartCoroutine(SetFalse());
        StartCoroutine("loadAdcor");
        infoMsg = info.transform.GetChild(0).GetComponent<Text>();
        timer = 0;
        // Tutorial steps do not pick up the saved score.
        if (!tutorialMode)
        {
            currentScore = DataManager.instance.currentScore;
        }
        hintButton.interactable = false;
        gameWinPopoUpAnim = gameWinPopUp.GetComponent<Animator>();
        noOfGoldenPairs = LevelManager.instance.noOfGoldenTilePair;
        for (int i = 0; i < startsSprites.Length; i++)
        {
            // Stars start hidden with their inner animators off; WinPopUp and LevelFailed turn on
            // one per earned star.
            startsSprites[i].SetActive(false);
            startsSprites[i].transform.GetChild(0).GetComponent<Animator>().enabled = false;
        }

        scoreText.text = string.Empty + currentScore;
        // Applies the 500-point gate to the power-up button before play starts.
        CheckCoins();

        if (!tutorialMode)
        {
            // Each normal level opens with one free hint; later ones come from matchCount progress
            // in Update.
            hintCount = 1;
            hintButton.interactable = true;
            HintSlider.transform.parent.gameObject.SetActive(false);
            //rewared auto hint at start for each level by one hint
        }
        // Starts true so no no-match popup appears before a search has run; a SlowUpdate search
        // that finds no pair leaves it false.
        matchedFound = true;

        // On the hint tutorial step the hint button is live at once, and Update ignores tiles
        // until it is pressed.
        if (DataManager.instance.currentLevelNo == -2)
        {
            hintButton.interactable = true;
        }

        // Level index 14 is the last of a pack and stage 11 the last pack; these flags choose the
        // branches in AchimentGrid, NextLevel and Function.
        if (DataManager.instance.currentLevelNo == 14)
        {
            lastLevel = true;
        }
        if (DataManager.instance.currentStageNo == 11)
        {
            lastPack = true;
        }

        info.SetActive(false);
    }



    /// <summary>
    /// Per-frame input. At most one of three click branches runs: normal matching when no power-up
    /// waits, explode target picking while explodeRunning, or swap picking while swapRunning. Each
    /// needs timerBool and no pending match, so clicks do nothing while paused, after the level
    /// ends, or during the half second SetFalse waits.
    /// </summary>
    void Update()
    {

        if (!tutorialMode)
        {
            // Every frame the swap toggle is usable only while swap is unspent and the top layer
            // holds more than two tiles.
            if (!swapPowerUpUsed && CheckSwapPossible())
            {
                swapToggle.interactable = true;
            }
            else
            {
                swapToggle.interactable = false;
            }
        }

        // On the hint tutorial step, tile input and the clock wait until ShowHintCards disables
        // the hint button.
        if (tutorialMode && DataManager.instance.currentLevelNo == -2)
        {
            if (hintButton.interactable)
                return;
        }

        // Example: timer 125.7 gives seconds 5 and minutes 2, shown as 02:05.
        if (timerBool)
        {
            timer += Time.deltaTime;
            seconds = (int)(timer % 60);
            minutes = (int)(timer / 60);
            timerText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }

        if (timerBool && !explodeRunning && !swapRunning && !matched)
        {
            // Any press first clears the hint glow, child 2 of every tile with its animator, and
            // stops the hint sound, then re-enables each power-up not yet spent.
            if (Input.GetMouseButtonDown(0))
            {
                for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
                {
                    for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
                    {
                        for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                        {
                            LevelManager.instance.tileInfo[i].tiles[j, k].transform.GetChild(2).gameObject.SetActive(false);
                            LevelManager.instance.tileInfo[i].tiles[j, k].transform.GetChild(2).GetComponent<Animator>().enabled = false;
                            if (hintAS.isPlaying)
                            {
                                hintAS.Stop();
                            }
                        }
                    }
                }
                if (!randomRemovePowerUpUsed)
                {
                    randomRemoveButton.interactable = true;
                }
                if (!shufflePowerUpUsed)
                {
                    shuffleButton.interactable = true;
                }
                if (!swapPowerUpUsed)
                {
                    swapToggle.interactable = true;
                }
                if (!explodePowerUpUsed)
                {
                    explodeToggle.interactable = true;
                }
                // A zero-direction 2D raycast returns the collider under the touch point, so a
                // tile whose BoxCollider2D is disabled cannot be picked; ResetColliders, Explode
                // and Swap use this to limit what can be clicked.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                // The last click shifts into the previous slot before the new hit is read, and
                // that tile gets its unselected look back: plain tiles the plain sprite or their
                // theme colour, golden ones the golden sprite or theme background 10.
                previousSelected = currentSelected;
                prevGo = currentGo;
                if (currentGo && !prevGo.transform.GetChild(0).name.Contains("Gold"))
                {
                    if (DataManager.instance.TraditionalTile)
                        prevGo.transform.GetComponent<SpriteRenderer>().sprite = tile;
                    else
                        CheckTileNameAndAssignColor(prevGo.transform.GetChild(0).gameObject);
                }
                else if (currentGo)
                {
                    if (DataManager.instance.TraditionalTile)
                        prevGo.transform.GetComponent<SpriteRenderer>().sprite = goldenTile;
                    else
                        prevGo.transform.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[10];
                }

                if (hit.collider != null)
                {
                    // Clicks pass through while the power-up panel is open. Only a first child
                    // named with Tile: counts as a tile, and a name containing Gold marks a golden
                    // one.
                    if (hit.collider.transform.childCount > 0 && !powerUpPanal.activeSelf)
                    {
                        if (hit.collider.transform.GetChild(0).name.Contains("Tile:"))
                        {
                            currentSelected = hit.collider.transform.GetChild(0).name;
                            currentGo = hit.collider.gameObject;
                            if (!hit.collider.transform.GetChild(0).name.Contains("Gold"))
                            {
                                if (DataManager.instance.TraditionalTile)
                                {
                                    currentGo.transform.GetComponent<SpriteRenderer>().sprite = tileSelected;
                                    currentGo.GetComponent<Animator>().runtimeAnimatorController = tileBlastSimple;
                                }
                                else
                                {
                                    CheckTileNameAndAssignColorSelected(currentGo.transform.GetChild(0).gameObject);
                                }
                                if (sound.isOn)
                                {
                                    cardClicked.clip = simpleTileClick;
                                    cardClicked.Play();
                                }

                            }
                            else
                            {
                                if (sound.isOn)
                                {
                                    cardClicked.clip = goldenTileClicked;
                                    cardClicked.Play();
                                }
                                if (DataManager.instance.TraditionalTile)
                                {
                                    currentGo.transform.GetComponent<SpriteRenderer>().sprite = glodenTileSelected;
                                    currentGo.GetComponent<Animator>().runtimeAnimatorController = tileBlastGolden;
                                }
                                else
                                {
                                    currentGo.transform.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[10];
                                    currentGo.GetComponent<Animator>().runtimeAnimatorController = tileBlastGolden;
                                }
                            }

                        }
                    }
                }
                else
                {
                    // Clicking empty space drops both selections, so the next two clicks start a
                    // fresh pair.
                    prevGo = null;
                    currentGo = null;
                    previousSelected = string.Empty;
                    currentSelected = string.Empty;
                }

                // Equal names on two different objects is a match. After an empty click both names
                // are empty and both objects null, so the object test fails. A second click on the
                // same tile also fails it.
                if (previousSelected == currentSelected && prevGo != currentGo)
                {
                    PlayAnimation();
                    // Counts down the tutorial pair budget that SlowUpdate checks; outside
                    // tutorials the value is not read here.
                    LevelManager.instance.noOfPairsTutorialMode--;

                    if (!hintButton.interactable)
                    {
                        matchCount++;
                    }

                    // Example: the third counted match sets the slider to 3/6 = 0.5; the sixth
                    // makes matchCount 6, which resets it to 0 and adds a hint.
                    HintSlider.value = matchCount / 6f;
                    if (matchCount > 5)
                    {
                        matchCount = 0;
                        hintCount++;
                        hintButton.interactable = true;
                        HintSlider.transform.parent.gameObject.SetActive(false);
                    }

                    // Scored from the names before they are cleared below.
                    SetScore(previousSelected, currentSelected);
                    // Two delayed SlowUpdate calls, at one and two seconds, let the hint search
                    // and fail check see the board after SetFalse has hidden the pair half a
                    // second later.
                    Invoke("SlowUpdate", 1f);
                    Invoke("SlowUpdate", 2f);
                    selectedGO.GetComponent<SpriteRenderer>().sortingOrder = -1;
                    if (sound.isOn)
                    {
                        // The golden clear sound needs both names golden; any other pair uses the
                        // plain sound.
                        if (previousSelected.Contains("Gold") && currentSelected.Contains("Gold"))
                        {
                            cardDestroy.clip = goldenDestroySound;
                        }
                        else
                        {
                            cardDestroy.clip = simpleDestroySound;
                        }
                        cardDestroy.Play();
                    }
                    previousSelected = string.Empty;
                    currentSelected = string.Empty;

                }
            }
        }
        else if (timerBool && explodeRunning && !swapRunning && !selected && !matched)
        {
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null)
                {
                    // selected locks this branch after the first hit so a second click cannot
                    // start another explode; FindSelectedObjectPair lowers it after PlayAnimation
                    // has read it.
                    selected = true;
                    if (hit.collider.transform.GetChild(0).name.Contains("Tile:"))
                    {
                        currentGo = hit.collider.gameObject;
                        info.SetActive(false);
                        if (DataManager.instance.TraditionalTile)
                            currentGo.transform.GetComponent<SpriteRenderer>().sprite = tileSelected;
                        else
                        {
                            CheckTileNameAndAssignColorSelected(currentGo.transform.GetChild(0).gameObject);
                        }
                        // The partner is found through PatternHelper by grid position, so it can
                        // lie under other tiles.
                        FindSelectedObjectPair(currentGo);
                    }
                }
            }
        }
        else if (timerBool && swapRunning && selectionCount < 2 && !swapToggle.isOn && !selected && !matched)
        {
            // swapToggle must be off here; SwapSprites turns it on when the swap completes, which
            // closes this branch.
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit.collider != null)
                {
                    if (hit.collider.transform.GetChild(0).name.Contains("Tile:"))
                    {
                        // The first pick gets the selected look matching its kind and tile style,
                        // plus the click sound.
                        if (selectionCount == 0)
                        {
                            currentGo = hit.collider.gameObject;
                            if (DataManager.instance.TraditionalTile)
                            {
                                if (hit.collider.transform.GetChild(0).name.Contains("Gold"))
                                {
                                    currentGo.transform.GetComponent<SpriteRenderer>().sprite = glodenTileSelected;
                                    if (sound.isOn)
                                    {
                                        cardClicked.clip = goldenTileClicked;
                                        cardClicked.Play();
                                    }
                                }
                                else
                                {
                                    currentGo.transform.GetComponent<SpriteRenderer>().sprite = tileSelected;
                                    if (sound.isOn)
                                    {
                                        cardClicked.clip = simpleTileClick;
                                        cardClicked.Play();
                                    }
                                }
                            }
                            else
                            {
                                if (hit.collider.transform.GetChild(0).name.Contains("Gold"))
                                {
                                    currentGo.transform.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[10];
                                    if (sound.isOn)
                                    {
                                        cardClicked.clip = goldenTileClicked;
                                        cardClicked.Play();
                                    }
                                }
                                else
                                {
                                    CheckTileNameAndAssignColorSelected(currentGo.transform.GetChild(0).gameObject);
                                    if (sound.isOn)
                                    {
                                        cardClicked.clip = simpleTileClick;
                                        cardClicked.Play();
                                    }
                                }
                            }
                            infoMsg.text = "Please Select Second Tile From Top Layer To Swap With First";
                        }
                        else
                        {
                            // The second pick only gets the selected look; the swap or cancel
                            // follows at once below.
                            prevGo = hit.collider.gameObject;
                            if (DataManager.instance.TraditionalTile)
                            {
                                prevGo.transform.GetComponent<SpriteRenderer>().sprite = tileSelected;
                            }
                            else
                            {
                                CheckTileNameAndAssignColorSelected(prevGo.transform.GetChild(0).gameObject);
                            }
                        }
                        selectionCount++;

                        // With both picks set, different object names are swapped. Picking the
                        // first tile again cancels: selectionCount returns to 0, its normal look
                        // is restored and both slots are cleared, so the next click is a first
                        // pick again.
                        if (currentGo != null && prevGo != null)
                        {
                            if (currentGo.name != prevGo.name)
                            {
                                SwapSprites(currentGo, prevGo);
                            }
                            else
                            {
                                selectionCount = 0;
                                if (DataManager.instance.TraditionalTile)
                                {
                                    if (currentGo.transform.GetChild(0).name.Contains("Gold"))
                                    {
                                        currentGo.transform.GetComponent<SpriteRenderer>().sprite = goldenTile;
                                    }
                                    else
                                    {
                                        currentGo.transform.GetComponent<SpriteRenderer>().sprite = tile;
                                    }
                                }
                                else
                                {
                                    if (currentGo.transform.GetChild(0).name.Contains("Gold"))
                                    {
                                        currentGo.transform.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[10];
                                    }
                                    else
                                    {
                                        CheckTileNameAndAssignColor(currentGo.transform.GetChild(0).gameObject);
                                    }
                                }

                                currentGo = null;
                                prevGo = null;
                                infoMsg.text = "Swap Cancelled,Please Select First Tile From Top Layer To Swap With Other";
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every twenty seconds for the scene's life, asks Chartboost to cache a default-location
    /// interstitial and asks test_script.ins to request one.
    /// </summary>
    IEnumerator loadAdcor()
    {

        while (true)
        {
            yield return new WaitForSeconds(20f);
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
            test_script.ins.RequestInterstitial();
        }
    }

    /// <summary>
    /// Shows the cached Chartboost interstitial when there is one; otherwise hands over to
    /// test_script.ins.GameOver.
    /// </summary>
    public void ShowAds()
    {
		if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        }
        else
        {
            test_script.ins.GameOver();
        }       
    }

    /// <summary>
    /// Board check run through Invoke after moves rather than each frame. It refreshes the golden
    /// counter and hint button, searches for an open pair with FindHintCard, reapplies the coin
    /// gate and ends tutorial steps. When no pair exists it shows the no-match popup and, if no
    /// power-up can help, schedules LevelFailed one second later. Invoke calls pile up, so it can
    /// run several times in a row.
    /// </summary>
    public void SlowUpdate()
    {
        if (!tutorialMode)
        {
            goldenTileCollected.text = string.Empty + LevelManager.instance.noOfGoldenTilePair;

            if (hintCount > 0 && !powerUpPanal.activeSelf)
            {
                hintButton.interactable = true;
            }
            else
            {
                hintButton.interactable = false;
            }
        }

        if (!levelFailed && timerBool)
        {
            FindHintCard();
            CheckCoins();
            // A pause requested through the paused flag is applied here, on the next check.
            if (paused)
            {
                Paused();
            }
            if (tutorialMode)
            {
                // A tutorial step ends when its pair budget runs out or no golden pairs remain;
                // the clock stops and PlayNextTutorial shows the praise popup half a second later.
                if ((LevelManager.instance.noOfPairsTutorialMode <= 0 || LevelManager.instance.noOfGoldenTilePair == 0))
                {
                    timerBool = false;
                    Invoke("PlayNextTutorial", 0.5f);
                    return;
                }
            }
            if (matchedFound)
            {
                //stop hint
                hintPopUp.SetActive(false);
                hintPopUp.GetComponent<Animator>().runtimeAnimatorController = null;
            }
            else if (matchedFound == false)
            {
                // While an info prompt is up and the power-up panel is closed, the no-match state
                // is dropped and the hint button disabled.
                if (!powerUpPanal.activeSelf && info.activeSelf)
                {
                    matchedFound = true;
                    hintButton.interactable = false;
                }

                if (!swapRunning && !explodeRunning && !powerUpPanal.activeSelf && !info.activeSelf)
                {
                    ShowHintPopUPWithoutClose();
                }
                else
                {
                    hintPopUp.SetActive(false);
                    hintPopUp.GetComponent<Animator>().runtimeAnimatorController = null;
                }

                if (!swapRunning && !explodeRunning)
                {
                    // Fails when the power-up button is disabled, when all four power-ups are
                    // spent, or when only swap is left and the top layer has two or fewer tiles;
                    // none applies while a swap or explode is waiting.
                    if (!powerUp.interactable ||
                       (randomRemovePowerUpUsed && explodePowerUpUsed && swapPowerUpUsed && shufflePowerUpUsed) ||
                            (randomRemovePowerUpUsed && explodePowerUpUsed && !swapPowerUpUsed && shufflePowerUpUsed && !CheckSwapPossible()))
                    {

                        Invoke("LevelFailed", 1f);
                        levelFailed = true;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Marks earned stars: it restarts the clock and SlowUpdate, hides star-blast effects and ticks
    /// the toggle for the count, e.g. stars 2 turns on child 1, so stars must be 1 to 3. On three
    /// stars, or two after a failure, it fades in the overlay and unlocks an achievement through
    /// Achiv when something new opened, or goes straight to WinPopUp.
    /// </summary>
    public void AchimentGrid()
    {
        Invoke("SlowUpdate", 1f);
        Invoke("SlowUpdate", 2f);
        timerBool = true;
        for (int i = 0; i < starBlast.Length; i++)
        {
            starBlast[i].SetActive(false);
        }
        starContainer.transform.GetChild(stars - 1).GetComponent<Toggle>().isOn = true;

        if (stars == 3 || ((stars == 2) && levelFailed))// if level is completed
        {
            inAchivment = true;
            if (sound.isOn)
            {
                popUpSound.Play();
            }
            storyTransGO.SetActive(true);
            storyTransGO.GetComponent<Image>().enabled = true;

            storyTransAnim.runtimeAnimatorController = storyTransFadeIn;
            int stageNo = DataManager.instance.currentStageNo;
            int levelNo = DataManager.instance.currentLevelNo;

            // After the last level of the last pack the story flag of the current stage is set and
            // the final achievement always plays.
            if (lastPack && lastLevel)
            {
                print("Final");
                DataManager.instance.storyShown[stageNo, 1] = true;
                achivmentUnlockAnim.runtimeAnimatorController = scaleUp;
                Achiv.instance.Unlock();
            }
            else if (lastLevel)
            {
                // At a pack's last level the story flag of the next stage is checked, e.g. stage 3
                // level 14 looks at stage 4; these locals shadow the fields of the same name.
                if (stageNo < 11 && levelNo + 1 > 14)
                {
                    stageNo++;
                    levelNo = 0;
                }
                if (!DataManager.instance.storyShown[stageNo, 1])
                {
                    DataManager.instance.storyShown[stageNo, 1] = true;
                    achivmentUnlockAnim.runtimeAnimatorController = scaleUp;
                    Achiv.instance.Unlock();
                }
                else
                {
                    WinPopUp();
                }
            }
            else if (!DataManager.instance.unlock[stageNo, levelNo + 1])
            {
                achivmentUnlockAnim.runtimeAnimatorController = scaleUp;
                Achiv.instance.Unlock();
            }
            else
            {
                WinPopUp();
            }
        }
    }

    /// <summary>
    /// Stops the clock now and opens the win popup half a second later.
    /// </summary>
    public void CallWinPopUp()
    {
        timerBool = false;
        Invoke("WinPopUp", 0.5f);
    }

    /// <summary>
    /// Shows the win popup with one star sprite per earned star. At two stars child 3 and a Next
    /// Level Unlocked title appear. At three stars it adds 500, another 300 when no power-up was
    /// used, and the Rewards bonuses. It then shows an ad and calls UnlockNextLevel, which saves.
    /// </summary>
    public void WinPopUp()
    {
        if (sound.isOn)
        {
            popUpSound.Play();
        }
        timerBool = false;
        if (stars == 2)
        {
            gameWinPopUp.transform.GetChild(3).gameObject.SetActive(true);
            gameWinPopUp.transform.GetChild(0).GetComponent<Text>().text = "Next Level Unlocked";
        }
        gameWinPopoUpAnim.runtimeAnimatorController = scaleUp;
        for (int i = 0; i < startsSprites.Length; i++)
        {
            if (i < stars)
            {
                startsSprites[i].SetActive(true);
                startsSprites[i].GetComponent<Animator>().enabled = true;
                startsSprites[i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
            }
        }
        if (stars == 3)
        {
            if (!powerUpUsed)
            {
                // Example: three stars with no power-up used add 300 here and 500 below, 800
                // before Rewards.
                currentScore += 300;
                powerUpReward.transform.GetChild(0).GetComponent<Text>().text = "300";
            }
            powerUpReward.GetComponent<Animator>().runtimeAnimatorController = powerUpPopup;
            currentScore += 500;
            Rewards();
        }

        finalScoreText.text = string.Empty + currentScore;
        ShowAds();
        if (sound.isOn)
        {
            PowerUpAS.clip = levelClearSound;
            PowerUpAS.Play();
        }

        gameWinPopUp.transform.GetChild(2).gameObject.SetActive(false);

        UnlockNextLevel();

    }

    /// <summary>
    /// Saves first, then works out the next stage and level in the field copies and marks it
    /// unlocked. Mid-pack it moves to levelNo + 1, or jumps to the next stage's level 0 when that
    /// pack's level 14 already has two or more stars, the next level was locked and the stage's
    /// golden total beats Constants.targetGoldenTile. After level 14 it moves on only when the
    /// total beats the target.
    /// </summary>
    private void UnlockNextLevel()
    {
        SaveScore();

        if (levelNo + 1 > 14)
        {
            // Example: stage 2, level 14, golden total 40 against a target of 35 moves to stage 3,
            // level 0; a total of 35 leaves the current level marked instead.
            if (stageNo + 1 < 12 && DataManager.instance.sectionTotalGoldenTileCount[stageNo] > Constants.targetGoldenTile[stageNo])
            {
                print("UnlockNextLevelif");
                stageNo = stageNo + 1;
                levelNo = 0;
            }
        }
        else
        {
            stageNo = stageNo;
            levelNo = levelNo + 1;
            if (stageNo + 1 < 12 && DataManager.instance.stars[stageNo, 14] > 1 && !DataManager.instance.unlock[stageNo, levelNo] && DataManager.instance.sectionTotalGoldenTileCount[stageNo] > Constants.targetGoldenTile[stageNo])
            {
                print("UnlockNextLevelelse");
                stageNo = stageNo + 1;
                levelNo = 0;
                targetComplete = true;
                DataManager.instance.unlock[stageNo, levelNo] = true;
                DataManager.instance.currentLevelNo = levelNo;
                DataManager.instance.currentStageNo = stageNo;
                DataManager.instance.Save();
            }
        }

        // Always marks the chosen stage and level unlocked and makes them current, whichever
        // branch ran.
        DataManager.instance.unlock[stageNo, levelNo] = true;

        DataManager.instance.currentLevelNo = levelNo;

        DataManager.instance.currentStageNo = stageNo;
        finalScoreText.text = string.Empty + currentScore;
    }

    /// <summary>
    /// Outside tutorials, stores a better star count and adds golden tiles to the stage total by
    /// the difference, using LevelManager's twoStar and threeStar. Example: with 4 and 6, a first
    /// clear at three stars adds 6, and a three-star replay of a two-star level adds 6 - 4 = 2. The
    /// score is saved in every mode.
    /// </summary>
    private void SaveScore()
    {
        if (!tutorialMode)
        {
            if (DataManager.instance.stars[stageNo, levelNo] < stars)
            {
                if (stars == 2)
                {
                    DataManager.instance.sectionTotalGoldenTileCount[DataManager.instance.currentStageNo] += LevelManager.instance.twoStar;
                }
                else if (stars == 3)
                {
                    if (DataManager.instance.stars[stageNo, levelNo] == 2)
                    {
                        DataManager.instance.sectionTotalGoldenTileCount[DataManager.instance.currentStageNo] += (LevelManager.instance.threeStar - LevelManager.instance.twoStar);
                    }
                    else
                    {
                        DataManager.instance.sectionTotalGoldenTileCount[DataManager.instance.currentStageNo] += LevelManager.instance.threeStar;
                    }
                }
                DataManager.instance.stars[stageNo, levelNo] = stars;
            }
        }
        DataManager.instance.currentScore = currentScore;
        DataManager.instance.Save();
        finalScoreText.text = string.Empty + currentScore;
    }

    /// <summary>
    /// Resets to level 0 and steps the stage field when the stage's golden total beats its target,
    /// otherwise sets levelScreenPopUpBool; either way it saves and opens StageScene after half a
    /// second.
    /// </summary>
    public void NextPackUnLock()
    {
        levelNo = 0;
        if (DataManager.instance.sectionTotalGoldenTileCount[stageNo] > Constants.targetGoldenTile[stageNo])
        {
            stageNo++;
        }
        else
        {
            DataManager.instance.levelScreenPopUpBool = true;
        }
        DataManager.instance.Save();
        StartCoroutine(Wait("StageScene"));
    }

    /// <summary>
    /// Words the failure from the same conditions SlowUpdate tested, stops the clock and fades in
    /// the overlay. At two stars the level still counts as won through AchimentGrid. Below two, the
    /// win popup becomes a fail popup: earned stars shown, fail sound played, every child but 0, 2,
    /// 3, 5 and 6 hidden, then 3 and 13 shown, child 3 moved to child 4's place, and the score
    /// saved.
    /// </summary>
    void LevelFailed()
    {
        string LevelFailedMsg = string.Empty;

        if (!powerUp.interactable)
        {
            if (randomRemovePowerUpUsed && explodePowerUpUsed && shufflePowerUpUsed && swapPowerUpUsed)
            {
                LevelFailedMsg = "No matches and All power ups used";
            }
            else
            {
                LevelFailedMsg = "No matched and you don’t have enough coins to buy power ups";
            }
        }
        else if (randomRemovePowerUpUsed && explodePowerUpUsed && shufflePowerUpUsed && !swapPowerUpUsed && !CheckSwapPossible())
        {
            LevelFailedMsg = "All power ups used and only Swap available but not usable.";
        }

        timerBool = false;
        storyTransGO.SetActive(true);
        storyTransGO.GetComponent<Image>().enabled = true;
        storyTransAnim.runtimeAnimatorController = storyTransFadeIn;

        if (sound.isOn)
        {
            popUpSound.Play();
        }
        if (stars == 2)
        {
            AchimentGrid();
        }
        else if (stars < 2)
        {

            for (int i = 0; i < startsSprites.Length; i++)
            {
                if (i < stars)
                {
                    startsSprites[i].SetActive(true);
                    startsSprites[i].GetComponent<Animator>().enabled = true;
                    startsSprites[i].transform.GetChild(0).GetComponent<Animator>().enabled = true;
                }
            }

            if (sound.isOn)
            {
                PowerUpAS.clip = levelFailedSound;
                PowerUpAS.Play();
            }
            gameWinPopUp.transform.GetChild(0).GetComponent<Text>().text = "Level Failed";
            gameWinPopUp.transform.GetChild(13).GetComponent<Text>().text = LevelFailedMsg;

            for (int i = 0; i < gameWinPopUp.transform.childCount; i++)
            {
                if (i != 0 && i != 2 && i != 3 && i != 5 && i != 6)
                {
                    gameWinPopUp.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            gameWinPopUp.transform.GetChild(3).gameObject.SetActive(true);
            gameWinPopUp.transform.GetChild(13).gameObject.SetActive(true);

            gameWinPopUp.transform.GetChild(3).transform.localPosition = gameWinPopUp.transform.GetChild(4).transform.localPosition;
            gameWinPopoUpAnim.runtimeAnimatorController = scaleUp;
            SaveScore();
        }
    }

    /// <summary>
    /// Scores a pair from the first name: 10 for a plain tile, 50 when the name contains Gold; a
    /// name with neither Tile: nor Gold adds nothing.
    /// </summary>
    private void SetScore(string prev, string curr)
    {
        if (prev.Contains("Tile:") && !prev.Contains("Gold"))
        {
            currentScore += 10;
        }
        if (prev.Contains("Gold"))
        {
            currentScore += 50;
        }
        scoreText.text = string.Empty + currentScore;
    }

    #region tile find

    /// <summary>
    /// Spends every hint by setting hintCount to 0 and disables hint and power-up buttons until the
    /// next click re-enables them. hintClicked makes the FindHintCard call here light a pair
    /// through SearchPair, and the hint slider restarts at 0. On the hint tutorial step it also
    /// starts the clock and removes the button, which ends Update's early return.
    /// </summary>
    public void ShowHintCards()
    {
        if (DataManager.instance.currentLevelNo == -2)
        {
            timerBool = true;
            hintButton.gameObject.SetActive(false);
        }

        hintCount = 0;
        hintClicked = true;
        hintButton.interactable = false;
        randomRemoveButton.interactable = false;
        shuffleButton.interactable = false;
        swapToggle.interactable = false;
        explodeToggle.interactable = false;
        FindHintCard();
        HintSlider.transform.parent.gameObject.SetActive(true);
        HintSlider.value = 0f;
		if (sound.isOn) {
			hintAS.Play ();
		}
    }
    #endregion

    /// <summary>
    /// Collects open, active tiles, then walks their names from last to first looking for another
    /// tile with the same name. After a hint click SearchPair lights the pair; otherwise
    /// SearchPair2 only sets matchedFound. A true find makes the next iteration clear it and stop
    /// the loop, and hintClicked is always cleared at the end.
    /// </summary>
    void FindHintCard()
    {
        nameOfGO2.Clear();
        nameOfGO.Clear();
        tilePair.Clear();

        for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
        {
            for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
            {
                for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                {
                    // Only active tiles whose SetColliders marks them open are candidates, so
                    // covered tiles are never hinted.
                    if (LevelManager.instance.tileInfo[i].tiles[j, k].activeSelf && LevelManager.instance.tileInfo[i].tiles[j, k].transform.GetChild(0).GetComponent<SetColliders>().open)
                    {
                        nameOfGO.Add(LevelManager.instance.tileInfo[i].tiles[j, k].transform.GetChild(0).GetComponent<SetColliders>().gameObject.name);
                        tilePair.Add(LevelManager.instance.tileInfo[i].tiles[j, k]);
                    }
                }
            }
        }
        // Assigns the same list object, not a copy, so RemoveAt in SearchPair and SearchPair2 also
        // shortens nameOfGO.
        nameOfGO2 = nameOfGO;

        for (int i = nameOfGO.Count - 1; i >= 0; i--)
        {
            if (!find)
            {
                if (hintClicked)
                {
                    SearchPair(nameOfGO[i], i);
                }
                else
                {
                    SearchPair2(nameOfGO[i], i);
                }
            }
            else
            {
                find = false;
                break;
            }
        }
        hintClicked = false;
    }

    void ShowHintPopUp()
    {
        hintPopUp.SetActive(true);
        hintPopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -50);
        hintPopUp.GetComponent<Animator>().runtimeAnimatorController = hintPopUpAnim;
        // This popup variant also stops the clock, unlike ShowHintPopUPWithoutClose.
        timerBool = false;
    }

    /// <summary>
    /// Shows the no-match popup with its close child hidden, disables the hint button and plays the
    /// no-match sound.
    /// </summary>
    void ShowHintPopUPWithoutClose()
    {
        hintPopUp.transform.GetChild(1).gameObject.SetActive(false);
        hintPopUp.SetActive(true);
        hintButton.interactable = false;
        hintPopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -50);
        hintPopUp.GetComponent<Animator>().runtimeAnimatorController = hintPopUpAnim;
        if (sound.isOn)
        {
            PowerUpAS.clip = noMatchFoundSound;
            PowerUpAS.Play();
        }
    }

    /// <summary>
    /// Removes the entry at index, then scans the remaining names from the end for an equal one. On
    /// a hit it shows and animates the glow child, index 2, of the tilePair entries at the hit
    /// index and at index, sets find and empties all three lists.
    /// </summary>
    void SearchPair(string tileName, int index)
    {
        nameOfGO2.RemoveAt(index);
        for (int i = nameOfGO2.Count - 1; i >= 0; i--)
        {
            if (nameOfGO2[i] == tileName)
            {
                tilePair[i].transform.GetChild(2).gameObject.SetActive(true);
                tilePair[index].transform.GetChild(2).gameObject.SetActive(true);
                tilePair[i].transform.GetChild(2).GetComponent<Animator>().enabled = true;
                tilePair[index].transform.GetChild(2).GetComponent<Animator>().enabled = true;
                find = true;
                nameOfGO2.Clear();
                nameOfGO.Clear();
                tilePair.Clear();
                break;
            }
        }
    }

    /// <summary>
    /// The same search as SearchPair, but it lowers matchedFound for each name compared and raises
    /// it on a hit, so a search with no hit leaves it false; glow is shown only when hintClicked is
    /// set.
    /// </summary>
    void SearchPair2(string tileName, int index)
    {
        nameOfGO2.RemoveAt(index);
        for (int i = nameOfGO2.Count - 1; i >= 0; i--)
        {
            matchedFound = false;
            if (nameOfGO2[i] == tileName)
            {
                if (hintClicked)
                {
                    tilePair[i].transform.GetChild(2).gameObject.SetActive(true);
                    tilePair[index].transform.GetChild(2).gameObject.SetActive(true);
                    tilePair[i].transform.GetChild(2).GetComponent<Animator>().enabled = true;
                    tilePair[index].transform.GetChild(2).GetComponent<Animator>().enabled = true;
                }
                matchedFound = true;
                find = true;
                nameOfGO2.Clear();
                nameOfGO.Clear();
                tilePair.Clear();
                break;
            }
        }
    }

    /// <summary>
    /// Random remove power-up: finds the highest layer with an active tile, collects the
    /// PatternHelper pairs whose first half is active on it, and clears the pair at index 0 of that
    /// list through PlayAnimation. It marks the power-up spent, takes 500, schedules SlowUpdate and
    /// shows the spent mark.
    /// </summary>
    public void RemoveRandomPair()
    {
        if (hintPopUp.activeSelf)
        {
            hintPopUp.SetActive(false);
            hintPopUp.GetComponent<Animator>().runtimeAnimatorController = null;
        }
        randomRemovePowerUpUsed = true;
        powerUpUsed = true;
        int topActiveLayer = 0;
        hintButton.interactable = false;
        randomRemoveButton.interactable = false;
        shuffleButton.interactable = false;
        swapToggle.interactable = false;
        explodeToggle.interactable = false;
        // break leaves only the innermost loop, so the scan goes on and ends holding the highest
        // layer index that has any active tile, or 0 when none has one.
        for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
        {
            for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
            {
                for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                {
                    if (LevelManager.instance.tileInfo[i].tiles[j, k].activeSelf)
                    {
                        topActiveLayer = i;
                        break;
                    }
                }
            }
        }

        for (int i = 0; i < PatternHelper.instance.pairFirstElement.Count; i++)
        {
            if (PatternHelper.instance.pairFirstElement[i].layerNum == topActiveLayer && LevelManager.instance.tileInfo[topActiveLayer].tiles[PatternHelper.instance.pairFirstElement[i].i, PatternHelper.instance.pairFirstElement[i].j].activeSelf)
            {
                findPair.Add(PatternHelper.instance.pairFirstElement[i]);
                findPair2.Add(PatternHelper.instance.pairSecondElement[i]);
            }
        }

        // Skipped while a previous match is still waiting for SetFalse, or when no pair's first
        // half is active on the top layer.
        if (!matched && findPair.Count > 0)
        {
            int pairIndex = 0;
            currentGo = LevelManager.instance.tileInfo[findPair[pairIndex].layerNum].tiles[findPair[pairIndex].i, findPair[pairIndex].j];
            prevGo = LevelManager.instance.tileInfo[findPair2[pairIndex].layerNum].tiles[findPair2[pairIndex].i, findPair2[pairIndex].j];
            if (DataManager.instance.TraditionalTile)
            {
                currentGo.transform.GetComponent<SpriteRenderer>().sprite = tileSelected;
                prevGo.transform.GetComponent<SpriteRenderer>().sprite = tileSelected;
            }
            else
            {
                CheckTileNameAndAssignColorSelected(currentGo.transform.GetChild(0).gameObject);
                CheckTileNameAndAssignColorSelected(prevGo.transform.GetChild(0).gameObject);
            }
            findPair.Clear();
            findPair2.Clear();

            PlayAnimation();

        }
        powerUp.interactable = true;
        scoreText.text = string.Empty + currentScore;
        // Each power-up costs 500; CheckCoins in the next SlowUpdate reapplies the button gate to
        // the new score.
        currentScore -= 500;
        if (!hintButton.interactable && hintCount > 0)
        {
            hintButton.interactable = true;
        }
        Invoke("SlowUpdate", 1f);
        Invoke("SlowUpdate", 2f);
        if (sound.isOn)
        {
            PowerUpAS.clip = randomRemoveSound;
            PowerUpAS.Play();
        }

        randomRemoveButton.transform.GetChild(0).gameObject.SetActive(true);
        currentSelected = string.Empty;
        previousSelected = string.Empty;


    }


    /// <summary>
    /// Arms the explode power-up: explodeRunning sends the next click to Update's explode branch,
    /// the other buttons are disabled and the prompt shown. Each active tile gets its collider on,
    /// but a tile whose cell in the layer above is active gets it turned off, so only uncovered
    /// tiles can be chosen.
    /// </summary>
    public void Explode()
    {
        explodeRunning = true;
        if (hintPopUp.activeSelf)
        {
            hintPopUp.SetActive(false);
            hintPopUp.GetComponent<Animator>().runtimeAnimatorController = null;
        }
        explodePowerUpUsed = true;
        powerUpUsed = true;
        hintButton.interactable = false;
        randomRemoveButton.interactable = false;
        shuffleButton.interactable = false;
        swapToggle.interactable = false;
        explodeToggle.interactable = false;
        infoMsg.text = "Please Select One Tile To Explode";
        info.SetActive(true);
        explodeToggle.interactable = false;
        for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
        {
            for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
            {
                for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                {
                    if (LevelManager.instance.tileInfo[i].tiles[j, k].activeSelf)
                    {
                        LevelManager.instance.tileInfo[i].tiles[j, k].GetComponent<BoxCollider2D>().enabled = true;
                    }
                    if ((i + 1 < LevelManager.instance.noOfLayers) && LevelManager.instance.tileInfo[i + 1].tiles[j, k].activeSelf)
                    {
                        LevelManager.instance.tileInfo[i].tiles[j, k].GetComponent<BoxCollider2D>().enabled = false;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Looks up the clicked tile's layer and grid position in PatternHelper's pair lists to find
    /// its partner; the last index whose first or second half matches is used. Both tiles get the
    /// explode sprite, lose child 1 and their face sprite, are scaled to 2 and blast. Then it takes
    /// 500, restores colliders and buttons, clears explodeRunning and schedules SlowUpdate.
    /// </summary>
    private void FindSelectedObjectPair(GameObject currentGo)
    {
        int selectedLayer = currentGo.transform.GetChild(0).GetComponent<SetColliders>().layerIndex;
        int i = currentGo.transform.GetChild(0).GetComponent<SetColliders>().i;
        int j = currentGo.transform.GetChild(0).GetComponent<SetColliders>().j;
        bool selectedIsFirst = false;
        int pairMatchIndex = 0;
        for (int k = 0; k < PatternHelper.instance.pairFirstElement.Count; k++)
        {
            if (PatternHelper.instance.pairFirstElement[k].layerNum == selectedLayer &&
                PatternHelper.instance.pairFirstElement[k].i == i &&
                PatternHelper.instance.pairFirstElement[k].j == j)
            {
                selectedIsFirst = true;
                pairMatchIndex = k;
            }
            if (PatternHelper.instance.pairSecondElement[k].layerNum == selectedLayer &&
                PatternHelper.instance.pairSecondElement[k].i == i &&
                PatternHelper.instance.pairSecondElement[k].j == j)
            {
                pairMatchIndex = k;
            }
        }

        if (selectedIsFirst)
        {
            prevGo = LevelManager.instance.tileInfo[PatternHelper.instance.pairSecondElement[pairMatchIndex].layerNum].
                tiles[PatternHelper.instance.pairSecondElement[pairMatchIndex].i, PatternHelper.instance.pairSecondElement[pairMatchIndex].j];
        }
        else
        {
            prevGo = LevelManager.instance.tileInfo[PatternHelper.instance.pairFirstElement[pairMatchIndex].layerNum].
                tiles[PatternHelper.instance.pairFirstElement[pairMatchIndex].i, PatternHelper.instance.pairFirstElement[pairMatchIndex].j];
        }

        if (DataManager.instance.TraditionalTile)
        {
            prevGo.transform.GetComponent<SpriteRenderer>().sprite = tileSelected;
        }
        else
        {

            CheckTileNameAndAssignColorSelected(prevGo.transform.GetChild(0).gameObject);
        }
        currentGo.transform.GetChild(1).gameObject.SetActive(false);
        prevGo.transform.GetChild(1).gameObject.SetActive(false);
        currentGo.GetComponent<SpriteRenderer>().sprite = explodeSprite;
        prevGo.GetComponent<SpriteRenderer>().sprite = explodeSprite;

        currentGo.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        prevGo.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;


        currentGo.transform.localScale = new Vector3(2, 2, 2);
        prevGo.transform.localScale = new Vector3(2, 2, 2);

        // selected is still true here, which makes PlayAnimation use the blast animation; it is
        // lowered right after.
        PlayAnimation();
        explodeToggle.isOn = true;
        selected = false;
        selectedIsFirst = false;
        hintButton.interactable = false;
        info.GetComponent<Animator>().runtimeAnimatorController = infoTextAnim;
        powerUp.interactable = true;
        scoreText.text = string.Empty + currentScore;
		ResetColliders ();
        currentScore -= 500;
        if (!hintButton.interactable && hintCount > 0)
        {
            hintButton.interactable = true;
        }
        if (sound.isOn)
        {
            PowerUpAS.clip = explodeSound;
            PowerUpAS.Play();
        }
        explodeRunning = false;
        currentSelected = string.Empty;
        previousSelected = string.Empty;

        explodeToggle.transform.GetChild(0).gameObject.SetActive(true);
        if (!randomRemovePowerUpUsed)
        {
            randomRemoveButton.interactable = true;
        }
        if (!shufflePowerUpUsed)
        {
            shuffleButton.interactable = true;
        }
        if (!swapPowerUpUsed)
        {
            swapToggle.interactable = true;
        }
        if (!explodePowerUpUsed)
        {
            explodeToggle.interactable = true;
        }

        info.SetActive(false);
        Invoke("SlowUpdate", 1f);
        Invoke("SlowUpdate", 2f);
    }

    /// <summary>
    /// Shuffle power-up: stops the clock, takes 500 and builds one map per layer up to the highest
    /// active one, marking empty cells 0, open tiles 2 and covered tiles 3.
    /// PatternHelper.CreateSolvablePattern reassigns tiles from that map. Inactive tiles are
    /// cleared first: sprite removed, collider off, object and every child hidden.
    /// </summary>
    public void Shuffle()
    {  
		print ("I am in shuffle");
        shuffleRunning = true;
        powerUpUsed = true;
        hintButton.interactable = false;
        randomRemoveButton.interactable = false;
        shuffleButton.interactable = false;
        swapToggle.interactable = false;
        explodeToggle.interactable = false;
        nextValue = UnityEngine.Random.Range(4, LevelConstructor.instance.tileImg.Length);
        timerBool = false;
        currentScore -= 500;
        int topActiveLayer = 0;
        int targetLayer = 0;

        for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
        {
            for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
            {
                for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                {
                    if (LevelManager.instance.tileInfo[i].tiles[j, k].activeSelf)
                    {
                        topActiveLayer = i;
                        break;
                    }
                }
            }
        }

        print(topActiveLayer);


        //creating pairInfo;
        int[][,] pairInfo = new int[topActiveLayer + 1][,];
        // Every layer map uses LevelConstructor's current grid size, whatever the size of that
        // layer's tile array.
        for (int i = 0; i < pairInfo.Length; i++)
        {
            print(LevelConstructor.instance.currentArraySizeJ);
            pairInfo[i] = new int[LevelConstructor.instance.currentArraySizeI, LevelConstructor.instance.currentArraySizeJ];
        }

        for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
        {
            for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
            {
                for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                {
                    if (LevelManager.instance.tileInfo[i].tiles[j, k].activeSelf)
                    {
                        if (LevelManager.instance.tileInfo[i].openTile[j, k])
                        {
                            open.Add(new ActiveCardInformationContainer(0, i, j, k, 0));
                        }
                        else
                        {
                            closed.Add(new ActiveCardInformationContainer(0, i, j, k, 0));
                        }
                    }
                    else
                    {
                        LevelManager.instance.tileInfo[i].tiles[j, k].GetComponent<SpriteRenderer>().sprite = null;
                        LevelManager.instance.tileInfo[i].tiles[j, k].GetComponent<BoxCollider2D>().enabled = false;
                        LevelManager.instance.tileInfo[i].tiles[j, k].SetActive(false);
                        for (int l = 0; l < LevelManager.instance.tileInfo[i].tiles[j, k].transform.childCount; l++)
                        {
                            LevelManager.instance.tileInfo[i].tiles[j, k].transform.GetChild(l).gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        //2 for open
        //3 for closed
        //fill it will empty
        for (int i = 0; i < pairInfo.Length; i++)
        {
            for (int j = 0; j < pairInfo[i].GetLength(0); j++)
            {
                for (int k = 0; k < pairInfo[i].GetLength(1); k++)
                {
                    pairInfo[i][j, k] = 0;
                }
            }
        }

        //Fill it with open tile

        for (int i = 0; i < open.Count; i++)
        {
            for (int j = 0; j < pairInfo.Length; j++)
            {
                for (int k = 0; k < pairInfo[j].GetLength(0); k++)
                {
                    for (int l = 0; l < pairInfo[j].GetLength(1); l++)
                    {
                        // The full scan writes 2 only at the cell matching the open tile's layer
                        // and position; covered tiles get 3 the same way below, so a position
                        // outside the map is never written.
                        if ((j == open[i].layerNum) && (k == open[i].i) && (l == open[i].j))
                        {
                            pairInfo[j][k, l] = 2;
                        }
                    }
                }
            }
        }
        for (int i = 0; i < closed.Count; i++)
        {
            for (int j = 0; j < pairInfo.Length; j++)
            {
                for (int k = 0; k < pairInfo[j].GetLength(0); k++)
                {
                    for (int l = 0; l < pairInfo[j].GetLength(1); l++)
                    {
                        if ((j == closed[i].layerNum) && (k == closed[i].i) && (l == closed[i].j))
                        {
                            pairInfo[j][k, l] = 3;
                        }
                    }
                }
            }
        }

        //shuffler creating solvable pair;
        PatternHelper.instance.CreateSolvablePattern(pairInfo, LevelManager.instance.tileInfo, true);

        // Stale selections are cleared so an old name cannot pair with a tile after reassignment.
        currentSelected = string.Empty;
        previousSelected = string.Empty;

        shufflePowerUpUsed = true;
        shuffleButton.transform.GetChild(0).gameObject.SetActive(true);
    }



    /// <summary>
    /// Debug view of layer maps: each layer goes into the Text at the same index, values five
    /// spaces apart and one grid row per line, e.g. a 2 by 2 layer of 2, 3 over 0, 2 reads "     2
    /// 3" then "     0     2". array needs one Text per layer.
    /// </summary>
    void ShowArray(int[][,] arr, Text[] array)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            gridText = string.Empty;
            for (int j = 0; j < arr[i].GetLength(0); j++)
            {
                for (int k = 0; k < arr[i].GetLength(1); k++)
                {
                    gridText = gridText + "     " + arr[i][j, k];
                }
                gridText += "\n";
            }
            array[i].text = gridText;
        }
    }
    /// <summary>
    /// True when the highest layer with an active tile holds more than two active tiles, e.g. 3
    /// gives true and 2 false; the layer scan works as in RemoveRandomPair.
    /// </summary>
    bool CheckSwapPossible()
    {
        int topActiveLayer = 0;

        for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
        {
            for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
            {
                for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                {
                    if (LevelManager.instance.tileInfo[i].tiles[j, k].activeSelf)
                    {
                        topActiveLayer = i;
                        break;
                    }
                }
            }
        }
        int count = 0;
        for (int j = 0; j < LevelManager.instance.tileInfo[topActiveLayer].tiles.GetLength(0); j++)
        {
            for (int k = 0; k < LevelManager.instance.tileInfo[topActiveLayer].tiles.GetLength(1); k++)
            {

                if (LevelManager.instance.tileInfo[topActiveLayer].tiles[j, k].activeSelf)
                {
                    count++;
                }
            }
        }
        if (count > 2)
        {
            return true;
        }

        return false;

    }
    /// <summary>
    /// Swap power-up: marks it spent, finds the top layer, enables colliders only for active tiles
    /// on it and disables all others, then prompts for the first tile. With two or fewer tiles
    /// there it adds 500, re-enables the unspent power-ups and hides the message two seconds later
    /// through SetActiveFalse, while swapPowerUpUsed stays set.
    /// </summary>
    public void Swap()
    {
        swapPowerUpUsed = true;
        powerUpUsed = true;
        currentGo = null;
        prevGo = null;
        swapRunning = true;
        swapToggle.interactable = false;
        hintButton.interactable = false;
        randomRemoveButton.interactable = false;
        shuffleButton.interactable = false;
        swapToggle.interactable = false;
        explodeToggle.interactable = false;
        int topActiveLayer = 0;
        int activeTileCount = 0;
        for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
        {
            for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
            {
                for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                {
                    if (LevelManager.instance.tileInfo[i].tiles[j, k].activeSelf)
                    {
                        topActiveLayer = i;
                        break;
                    }
                }
            }
        }
        for (int j = 0; j < LevelManager.instance.tileInfo[topActiveLayer].tiles.GetLength(0); j++)
        {
            for (int k = 0; k < LevelManager.instance.tileInfo[topActiveLayer].tiles.GetLength(1); k++)
            {

                if (LevelManager.instance.tileInfo[topActiveLayer].tiles[j, k].activeSelf)
                {
                    activeTileCount++;
                }
            }
        }

        for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
        {
            for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
            {
                for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                {
                    if ((i == topActiveLayer) && LevelManager.instance.tileInfo[topActiveLayer].tiles[j, k].activeSelf)
                    {
                        LevelManager.instance.tileInfo[i].tiles[j, k].GetComponent<BoxCollider2D>().enabled = true;
                    }
                    else
                    {
                        LevelManager.instance.tileInfo[i].tiles[j, k].GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
            }
        }
        if (activeTileCount > 2)
        {
            infoMsg.text = "Please Select First Tile From Top Layer To Swap With Other";
            info.SetActive(true);

        }
        else
        {
            infoMsg.text = "No Other Tile Present in layer to Swap";
            shuffleTried = true;
            info.SetActive(true);
            swapToggle.isOn = true;
            swapToggle.interactable = true;
            currentScore += 500;
            StartCoroutine("SetActiveFalse", info);        
            if (!randomRemovePowerUpUsed)
            {
                randomRemoveButton.interactable = true;
            }
            if (!shufflePowerUpUsed)
            {
                shuffleButton.interactable = true;
            }
            if (!swapPowerUpUsed)
            {
                swapToggle.interactable = true;
            }
            if (!explodePowerUpUsed)
            {
                explodeToggle.interactable = true;
            }
            powerUp.interactable = true;
        }
    }

    /// <summary>
    /// Exchanges two tiles' identities: face sprite and child name trade places, and PatternHelper
    /// entries pointing at one position are pointed at the other, so lookups by position still find
    /// matching faces. Then it restores both tiles' normal look, takes 500, resets colliders and
    /// buttons, dims covered tiles, clears swapRunning and schedules SlowUpdate.
    /// </summary>
    private void SwapSprites(GameObject currentGo, GameObject prevGo)
    {
        Sprite currentSprite = currentGo.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
        Sprite prevSprite = prevGo.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
        string currentName = currentGo.transform.GetChild(0).name;
        string prevName = prevGo.transform.GetChild(0).name;
        int ci = currentGo.transform.GetChild(0).GetComponent<SetColliders>().i;
        int pi = prevGo.transform.GetChild(0).GetComponent<SetColliders>().i;
        int cj = currentGo.transform.GetChild(0).GetComponent<SetColliders>().j;
        int pj = prevGo.transform.GetChild(0).GetComponent<SetColliders>().j;
        int cl = currentGo.transform.GetChild(0).GetComponent<SetColliders>().layerIndex;
        int pl = prevGo.transform.GetChild(0).GetComponent<SetColliders>().layerIndex;

        bool currFirstElem = false;
        bool currSecondElem = false;
        bool prevFirstElem = false;
        bool prevSecondElem = false;
        int currPairIndex = 0;
        int prevPairIndex = 0;

        // The search records, for each tile, whether it is a first or second half and at which
        // pair index; the last matching index wins.
        for (int i = 0; i < PatternHelper.instance.pairFirstElement.Count; i++)
        {
            if (PatternHelper.instance.pairFirstElement[i].layerNum == cl &&
                PatternHelper.instance.pairFirstElement[i].i == ci &&
                PatternHelper.instance.pairFirstElement[i].j == cj)
            {
                currFirstElem = true;
                currPairIndex = i;
            }
            if (PatternHelper.instance.pairSecondElement[i].layerNum == cl &&
                PatternHelper.instance.pairSecondElement[i].i == ci &&
                PatternHelper.instance.pairSecondElement[i].j == cj)
            {
                currPairIndex = i;
                currSecondElem = true;
            }

            if (PatternHelper.instance.pairFirstElement[i].layerNum == pl &&
                PatternHelper.instance.pairFirstElement[i].i == pi &&
                PatternHelper.instance.pairFirstElement[i].j == pj)
            {
                prevPairIndex = i;
                prevFirstElem = true;
            }
            if (PatternHelper.instance.pairSecondElement[i].layerNum == pl &&
                PatternHelper.instance.pairSecondElement[i].i == pi &&
                PatternHelper.instance.pairSecondElement[i].j == pj)
            {
                prevPairIndex = i;
                prevSecondElem = true;
            }
        }

        // Positions are rewritten only after the search, so the search always compared against the
        // positions from before the swap.
        if (currFirstElem)
        {
            PatternHelper.instance.pairFirstElement[currPairIndex].i = pi;
            PatternHelper.instance.pairFirstElement[currPairIndex].j = pj;
            PatternHelper.instance.pairFirstElement[currPairIndex].layerNum = pl;
        }
        if (currSecondElem)
        {
            PatternHelper.instance.pairSecondElement[currPairIndex].i = pi;
            PatternHelper.instance.pairSecondElement[currPairIndex].j = pj;
            PatternHelper.instance.pairSecondElement[currPairIndex].layerNum = pl;
        }
        if (prevFirstElem)
        {
            PatternHelper.instance.pairFirstElement[prevPairIndex].i = ci;
            PatternHelper.instance.pairFirstElement[prevPairIndex].j = cj;
            PatternHelper.instance.pairFirstElement[prevPairIndex].layerNum = cl;
        }
        if (prevSecondElem)
        {
            PatternHelper.instance.pairSecondElement[prevPairIndex].i = ci;
            PatternHelper.instance.pairSecondElement[prevPairIndex].j = cj;
            PatternHelper.instance.pairSecondElement[prevPairIndex].layerNum = cl;
        }
        currentGo.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = prevSprite;
        prevGo.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = currentSprite;
        currentGo.transform.GetChild(0).name = prevName;
        prevGo.transform.GetChild(0).name = currentName;
        selectionCount = 0;
        swapToggle.isOn = true;

        if (DataManager.instance.TraditionalTile)
        {
            if (currentGo.transform.GetChild(0).name.Contains("Gold"))
            {
                currentGo.transform.GetComponent<SpriteRenderer>().sprite = goldenTile;
            }
            else
            {
                currentGo.transform.GetComponent<SpriteRenderer>().sprite = tile;
            }

            if (prevGo.transform.GetChild(0).name.Contains("Gold"))
            {
                prevGo.transform.GetComponent<SpriteRenderer>().sprite = goldenTile;
            }
            else
            {
                prevGo.transform.GetComponent<SpriteRenderer>().sprite = tile;
            }
        }
        else
        {
            if (currentGo.transform.GetChild(0).name.Contains("Gold"))
            {
                currentGo.transform.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[10];
            }
            else
            {
                CheckTileNameAndAssignColor(currentGo.transform.GetChild(0).gameObject);
            }

            if (prevGo.transform.GetChild(0).name.Contains("Gold"))
            {
                prevGo.transform.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[10];
            }
            else
            {
                CheckTileNameAndAssignColor(prevGo.transform.GetChild(0).gameObject);
            }
        }


        info.GetComponent<Animator>().runtimeAnimatorController = infoTextAnim;
        currentGo = null;
        prevGo = null;
		ResetColliders ();
        if (!randomRemovePowerUpUsed)
        {
            randomRemoveButton.interactable = true;
        }
        if (!shufflePowerUpUsed)
        {
            shuffleButton.interactable = true;
        }
        if (!swapPowerUpUsed)
        {
            swapToggle.interactable = true;
        }
        if (!explodePowerUpUsed)
        {
            explodeToggle.interactable = true;
        }
        powerUp.interactable = true;

        currentScore -= 500;
        if (!hintButton.interactable && hintCount > 0)
        {
            hintButton.interactable = true;
        }

        if (sound.isOn)
        {
            PowerUpAS.clip = swapSound;
            PowerUpAS.Play();
        }

        // Active tiles with a live collider are drawn at full colour and the rest at 0.7 in every
        // channel, so the board shows which tiles can be clicked.
        for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
        {
            for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
            {
                for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                {
                    if (LevelManager.instance.tileInfo[i].tiles[j, k].activeSelf)
                    {
                        if (LevelManager.instance.tileInfo[i].tiles[j, k].GetComponent<BoxCollider2D>().enabled)
                        {
                            LevelManager.instance.tileInfo[i].tiles[j, k].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                            LevelManager.instance.tileInfo[i].tiles[j, k].GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                        }
                        else
                        {
                            LevelManager.instance.tileInfo[i].tiles[j, k].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(.7f, .7f, .7f, .7f);
                            LevelManager.instance.tileInfo[i].tiles[j, k].GetComponent<SpriteRenderer>().color = new Color(.7f, .7f, .7f, .7f);
                        }
                    }
                }
            }
        }
        swapRunning = false;
        currentSelected = string.Empty;
        previousSelected = string.Empty;

        swapToggle.transform.GetChild(0).gameObject.SetActive(true);
        info.SetActive(false);
        Invoke("SlowUpdate", 1f);
        Invoke("SlowUpdate", 2f);
    }

	/// <summary>
	/// Enables the collider of each active tile whose SetColliders marks it open and disables the
	/// rest; inactive tiles are left unchanged.
	/// </summary>
	private void ResetColliders()
	{
		for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++) {

			for (int j = 0; j < LevelManager.instance.tileInfo [i].tiles.GetLength (0); j++) {

				for (int k = 0; k < LevelManager.instance.tileInfo [i].tiles.GetLength (1); k++) {
					if (LevelManager.instance.tileInfo [i].tiles [j, k].activeSelf) {
						if (LevelManager.instance.tileInfo [i].tiles [j, k].transform.GetChild (0).GetComponent<SetColliders> ().open) {
							LevelManager.instance.tileInfo [i].tiles [j, k].GetComponent<BoxCollider2D> ().enabled = true;
						} else {
							LevelManager.instance.tileInfo [i].tiles [j, k].GetComponent<BoxCollider2D> ().enabled = false;
						}
					}
				}
			}
		}
	}

    /// <summary>
    /// Loops for the scene's life. When PlayAnimation raises matched it waits half a second for the
    /// clear effect, hides both tiles, lowers matched and, for a golden pair, counts it and calls
    /// SetWinPopUp. currentGo and prevGo are read after the wait, which is why Update's !matched
    /// checks keep clicks from replacing them.
    /// </summary>
    IEnumerator SetFalse()
    {
        while (true)
        {
          
            if (matched)
            {
                yield return new WaitForSeconds(.5f);
                currentGo.SetActive(false);
                prevGo.SetActive(false);
                matched = false;
                if (currentGo.transform.GetChild(0).name.Contains("Gold"))
                {
                    goldenPairsRemoved++;
                    SetWinPopUp(goldenPairsRemoved);
                }
            }
            else
                yield return null;
        }
    }
    /// <summary>
    /// Hides the info banner two seconds later, resets its animator and schedules SlowUpdate.
    /// </summary>
    IEnumerator SetActiveFalse(GameObject info)
    {
        yield return new WaitForSeconds(2f);
        info.GetComponent<Animator>().runtimeAnimatorController = infoTextAnim;
        info.SetActive(false);
        Invoke("SlowUpdate", 1f);
        Invoke("SlowUpdate", 2f);
        base.StopCoroutine("SetActiveFalse");
    }

    /// <summary>
    /// Opens the confirmation dialog over the pause overlay and stores id 2 for YesUsePowerUp; does
    /// nothing once explode is spent.
    /// </summary>
    public void ExplodePowerConfirmation()
    {
        if (!explodePowerUpUsed)
        {
            PowerupClicked();
            powerUpConfirmationtext.transform.parent.gameObject.GetComponent<Animator>().runtimeAnimatorController = scaleUp;
            pauseCollider.SetActive(true);
            pauseMenu.SetActive(true);
            if (sound.isOn)
            {
                popUpSound.Play();
            }
            ConfirmPowerup(2);
        }
    }
    /// <summary>
    /// The same dialog with id 4 for swap; does nothing once swap is spent.
    /// </summary>
    public void SwapPowerConfirmation()
    {
        if (!swapPowerUpUsed)
        {
            PowerupClicked();
            powerUpConfirmationtext.transform.parent.gameObject.GetComponent<Animator>().runtimeAnimatorController = scaleUp;
            pauseCollider.SetActive(true);
            pauseMenu.SetActive(true);
            if (sound.isOn)
            {
                popUpSound.Play();
            }
            ConfirmPowerup(4);
        }
    }

    /// <summary>
    /// Records powerUpId for YesUsePowerUp and words the dialog: 1 random remove, 2 explode, 3
    /// shuffle, 4 swap; any other id leaves the name blank.
    /// </summary>
    public void ConfirmPowerup(int powerUpId)
    {
        string powerUpName = string.Empty;
        powerUpCount = powerUpId;
        switch (powerUpId)
        {
            case 1:
                powerUpName = "Random Remove Pair";
                break;
            case 2:
                powerUpName = "Explode";
                break;
            case 3:
                powerUpName = "Shuffle";
                break;
            case 4:
                powerUpName = "Swap";
                break;
            default:
                break;
        }
        powerUpConfirmationtext.text = "Do you want to use " + powerUpName + " Powerup for 500 Coins?";
    }

    /// <summary>
    /// Runs the stored power-up: random remove, explode and shuffle half a second later through
    /// Invoke, swap at once. Explode and swap check their spent flag again and raise the info text,
    /// and shuffle disables the pause button. The id is cleared afterward, so a repeated confirm
    /// falls to the default case.
    /// </summary>
    public void YesUsePowerUp()
    {
        switch (powerUpCount)
        {
            case 1:
          
                Invoke("RemoveRandomPair", 0.5f);
                break;
            case 2:
                if (!explodePowerUpUsed)
                {
                    Invoke("Explode", 0.5f);
                    info.GetComponent<Animator>().runtimeAnimatorController = infoTextUp;
                    infoTxtGO.GetComponent<Animator>().runtimeAnimatorController = infoUp;
                }
                break;
            case 3:
                pauseButton.interactable = false;
              
                Invoke("Shuffle", 0.5f);
                break;
            case 4:
                if (!swapPowerUpUsed)
                {

                    Swap();

                    info.GetComponent<Animator>().runtimeAnimatorController = infoTextUp;
                    infoTxtGO.GetComponent<Animator>().runtimeAnimatorController = infoUp;

                }
                break;
            default:
                break;
        }
        powerUpCount = 0;
    }

    /// <summary>
    /// Declining only clears the id and runs a SlowUpdate half a second later.
    /// </summary>
    public void NoDontUsePowerUp()
    {
        powerUpCount = 0;
        Invoke("SlowUpdate", 0.5f);
    }



    /// <summary>
    /// Cycles nextValue from 4 to tileImg.Length + 3: with Length 10, 12 steps to 13, and the next
    /// call sees 13 &gt; 12, resets to 3 and returns 4.
    /// </summary>
    private int Next()
    {
        if (nextValue > LevelConstructor.instance.tileImg.Length + 2)
        {
            nextValue = 3;
        }
        nextValue++;
        return nextValue;
    }

    /// <summary>
    /// Starts the clear effect on currentGo and prevGo and raises matched so SetFalse hides them;
    /// both must be set. During an explode both get the simple controller with Blast on; otherwise
    /// child 3's sprite shows and plain pairs get the simple controller with Blast off, golden ones
    /// the golden controller. Both move to sorting layer 20 to draw on top, and unspent power-ups
    /// are re-enabled.
    /// </summary>
    private void PlayAnimation()
    {
        if (selected)
        {
            currentGo.GetComponent<Animator>().runtimeAnimatorController = tileBlastSimple;
            prevGo.GetComponent<Animator>().runtimeAnimatorController = tileBlastSimple;
            currentGo.GetComponent<Animator>().SetBool("Blast", true);
            prevGo.GetComponent<Animator>().SetBool("Blast", true);
        }
        else
        {
            currentGo.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
            prevGo.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;

            if (!currentGo.transform.GetChild(0).name.Contains("Gold"))
            {
                currentGo.GetComponent<Animator>().runtimeAnimatorController = tileBlastSimple;
                prevGo.GetComponent<Animator>().runtimeAnimatorController = tileBlastSimple;
                currentGo.GetComponent<Animator>().SetBool("Blast", false);
                prevGo.GetComponent<Animator>().SetBool("Blast", false);
            }
            else
            {
                currentGo.GetComponent<Animator>().runtimeAnimatorController = tileBlastGolden;
                prevGo.GetComponent<Animator>().runtimeAnimatorController = tileBlastGolden;
            }


        }
        currentGo.GetComponent<Animator>().enabled = true;
        prevGo.GetComponent<Animator>().enabled = true;
        prevGo.transform.GetComponent<SpriteRenderer>().sortingLayerName = "20";
        currentGo.transform.GetComponent<SpriteRenderer>().sortingLayerName = "20";
        prevGo.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().sortingLayerName = "20";
        currentGo.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().sortingLayerName = "20";
        if (!randomRemovePowerUpUsed)
        {
            randomRemoveButton.interactable = true;
        }
        if (!shufflePowerUpUsed)
        {
            shuffleButton.interactable = true;
        }
        if (!swapPowerUpUsed)
        {
            swapToggle.interactable = true;
        }
        if (!explodePowerUpUsed)
        {
            explodeToggle.interactable = true;
        }
        matched = true;

    }

    /// <summary>
    /// Called once per golden pair hidden, with the running count. It decrements LevelManager's
    /// remaining golden pairs, and when count equals oneStar, twoStar or threeStar it spawns a star
    /// popup, stops the clock and sets stars. Example: with thresholds 2, 4 and 6, the fourth
    /// golden pair gives two stars. At three stars Home replaces Continue.
    /// </summary>
    public void SetWinPopUp(int count)
    {
        LevelManager.instance.noOfGoldenTilePair--;
        if (count == LevelManager.instance.oneStar)
        {
            ShowStarAnimation();
            timerBool = false;
            stars = 1;
        }

        if (count == LevelManager.instance.twoStar)
        {
            ShowStarAnimation();
            timerBool = false;
            stars = 2;
        }
        if (count == LevelManager.instance.threeStar)
        {
            ShowStarAnimation();
            timerBool = false;
            stars = 3;

            homeButton.gameObject.SetActive(true);
            continueButton.gameObject.SetActive(false);

        }
        scoreText.text = string.Empty + currentScore;

    }

    /// <summary>
    /// Spawns the star popup at the origin on sorting layer 21, above the layer-20 tile effects.
    /// </summary>
    public void ShowStarAnimation()
    {

        GameObject star = Instantiate(starGoPopUp, Vector2.zero, Quaternion.identity) as GameObject;
        star.GetComponent<SpriteRenderer>().sortingLayerName = "21";
    }

    /// <summary>
    /// Resets the power-up bonus label by clearing its animator and shrinking it to zero scale.
    /// </summary>
    public void PowerPopUpFalse()
    {
        powerUpReward.GetComponent<Animator>().runtimeAnimatorController = null;
        powerUpReward.transform.localScale = Vector2.zero;
    }

    /// <summary>
    /// Gates the power-up button outside tutorials. All four spent, or a score under 500, disables
    /// it and shows its mark; otherwise it is enabled unless a swap or explode is waiting. Example:
    /// a score of 480 disables it.
    /// </summary>
    void CheckCoins()
    {
        if (!tutorialMode)
        {
            if (randomRemovePowerUpUsed && shufflePowerUpUsed && explodePowerUpUsed && swapPowerUpUsed)
            {
                powerUp.transform.GetChild(0).gameObject.SetActive(true);
                powerUp.interactable = false;
            }
            else if (currentScore < 500)
            {
                powerUp.interactable = false;
                powerUp.transform.GetChild(0).gameObject.SetActive(true);

            }
            else if (!swapRunning && !explodeRunning)
            {
                powerUp.interactable = true;
                powerUp.transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                powerUp.interactable = false;
            }
            scoreText.text = string.Empty + currentScore;
        }
    }

    /// <summary>
    /// Clear bonus: +300 if timer is under 3 minutes, +150 between 3 and 4. Leftover plain tiles add 20
    /// per pair, e.g. 7 left gives 3 pairs and 60.
    /// </summary>
    void Rewards()
    {
        if (timer / 60 < 3)
        {
            currentScore += 300;
        }
        else if (timer / 60 > 3 && timer / 60 < 4)
        {
            currentScore += 150;
        }
        StartCoroutine(RewardAnimation());
        timerReward.transform.GetChild(0).GetComponent<Text>().text = "500";
        perfectBonus.transform.GetChild(0).GetComponent<Text>().text = "500";

        for (int i = 0; i < LevelManager.instance.tileInfo.Count; i++)
        {
            for (int j = 0; j < LevelManager.instance.tileInfo[i].tiles.GetLength(0); j++)
            {
                for (int k = 0; k < LevelManager.instance.tileInfo[i].tiles.GetLength(1); k++)
                {
                    if (LevelManager.instance.tileInfo[i].tiles[j, k].activeSelf && !LevelManager.instance.tileInfo[i].tiles[j, k].transform.GetChild(0).name.Contains("Gold"))
                    {
                        remainingNormalTileForBonus++;
                    }
                }
            }
        }
        if (remainingNormalTileForBonus > 0)
        {
            currentScore += (remainingNormalTileForBonus / 2) * 20;
            TileBonus.transform.GetChild(0).GetComponent<Text>().text = string.Empty + (remainingNormalTileForBonus / 2) * 20;
        }
    }

    /// <summary>
    /// Staggers the three bonus animations 0.2 seconds apart.
    /// </summary>
    IEnumerator RewardAnimation()
    {
        yield return new WaitForSeconds(0.2f);
        timerReward.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        perfectBonus.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        TileBonus.GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// Routes popup buttons by name: Replay reloads this scene, LevelSelect opens StageScene, and
    /// Home opens StageScene after flagging an achievement when leaving a pack's last level, index
    /// 11 after the last pack, otherwise currentStageNo - 1, and 0 for stages 0 and 1. Any other
    /// name goes to Wait as a scene name.
    /// </summary>
    public void Function(string name)
    {
        if (name.Contains("Replay"))
        {
            name = Application.loadedLevelName;
        }
        else if (name.Contains("LevelSelect"))
        {
            name = "StageScene";
        }
        else if (name.Contains("Home"))
        {
            name = "StageScene";
            if (lastLevel && lastPack)
            {
                DataManager.instance.achivementBool[11] = true;
            }
            else if (lastLevel)
            {
                if (DataManager.instance.currentStageNo - 1 > 0)
                {
                    DataManager.instance.achivementBool[DataManager.instance.currentStageNo - 1] = true;
                }
                else
                {
                    DataManager.instance.achivementBool[0] = true;

                }
            }
            DataManager.instance.Save();
        }
        StartCoroutine(Wait(name));
    }

    /// <summary>
    /// After the last pack it sets currentStageNo to 12 and plays the typed story with skip hidden.
    /// After a pack's last level it plays the next stage's story when that stage's level 1 is still
    /// locked. Otherwise, and mid-pack, it reloads through Wait, or opens StageScene when
    /// UnlockNextLevel jumped a stage.
    /// </summary>
    public void NextLevel()
    {
        print("i am in" + levelNo);
        if (lastPack && lastLevel)
        {
            //last achivment unclocked
            DataManager.instance.currentStageNo = 12;
            print("Final");
            instance.timerBool = false;
            instance.storyAnim.runtimeAnimatorController = instance.storyAnimUp;
            instance.storyTransAnim.runtimeAnimatorController = instance.storyTransFadeIn;
            instance.storyTransGO.GetComponent<Image>().enabled = true;
            skip.SetActive(false);
            AutoType.instance.Type();
        }
        else if (lastLevel)
        {
            int stageNo = DataManager.instance.currentStageNo;
            int levelNo = DataManager.instance.currentLevelNo;

            // Same next-stage step as AchimentGrid; these locals shadow the fields.
            if (stageNo < 11 && levelNo + 1 > 14)
            {
                stageNo++;
                levelNo = 0;
            }
            if (!DataManager.instance.unlock[stageNo, 1])
            {
                // As after the last pack, the achievement screen marks the stage before this one;
                // as in UnlockNextLevel, the stage map marks the next stage's first level.
                DataManager.instance.currentStageNo = stageNo;
                DataManager.instance.currentLevelNo = levelNo;
                instance.timerBool = false;
                instance.storyAnim.runtimeAnimatorController = instance.storyAnimUp;
                instance.storyTransAnim.runtimeAnimatorController = instance.storyTransFadeIn;
                instance.storyTransGO.GetComponent<Image>().enabled = true;
                skip.SetActive(true);
                AutoType.instance.Type();
            }
            else // will reach only for second round
            {
                if (!targetComplete)
                {
                    StartCoroutine(Wait(Application.loadedLevelName));
                }
                else
                {
                    StartCoroutine(Wait("StageScene"));
                }
            }
        }
        else// normal
        {
            if (!targetComplete)
            {
                StartCoroutine(Wait(Application.loadedLevelName));
            }
            else
            {
                StartCoroutine(Wait("StageScene"));
            }
        }


    }

    /// <summary>
    /// Waits half a second, then either shows the loading screen with the current stage's
    /// background and loads GamePlay asynchronously, when asked for this scene, or loads the named
    /// scene directly.
    /// </summary>
    public IEnumerator Wait(string name)
    {
        yield return new WaitForSeconds(.5f);
        if (name == Application.loadedLevelName)
        {
            LoadBackgroundFromResources(DataManager.instance.currentStageNo);
            StartCoroutine(DisplayLoading("GamePlay"));
        }
        else
        {
            Application.LoadLevel(name);
        }
    }

    public void StoryPanelClosed()
    {
        timerBool = true;
    }

    /// <summary>
    /// In the power-up tutorial step it hides arrow child 1 and the instruction text and shows the
    /// explanation; elsewhere it schedules two SlowUpdate runs. Either way it closes the hint popup
    /// and toggles the power-up panel by click parity.
    /// </summary>
    public void PowerupClicked()
    {
        if (tutorialMode && DataManager.instance.currentLevelNo == -1)
        {
            powerUp.transform.GetChild(1).gameObject.SetActive(false);
            tutotialTextInfoGo.SetActive(false);
            powerUpExplain.GetComponent<Animator>().runtimeAnimatorController = scaleUp;
        }
        else
        {
            Invoke("SlowUpdate", 1.0f);
            Invoke("SlowUpdate", 2f);
        }

        // Hide the hint box when the power up button is clicked in the game scene
        if (hintPopUp.activeSelf)
        {
            hintPopUp.SetActive(false);
            hintPopUp.GetComponent<Animator>().runtimeAnimatorController = null;
        }

        powerUpcilckedCount++;

        // Example: the first press makes the count 1, odd, so the panel slides down and shows; the
        // second makes 2 and hides it.
        if (powerUpcilckedCount % 2 == 0)
        {
            powerUpContainerGO.GetComponent<Animator>().runtimeAnimatorController = powerUpSlideUp;
            infoTxtGO.GetComponent<Animator>().runtimeAnimatorController = infoUp;
            powerUpPanal.SetActive(false);
        }
        else
        {
            powerUpContainerGO.GetComponent<Animator>().runtimeAnimatorController = powerUpSlideDown;
            infoTxtGO.GetComponent<Animator>().runtimeAnimatorController = infoDown;
            powerUpPanal.SetActive(true);
        }
    }

    public void StarBlast()
    {
        StartCoroutine("StarBlastAnimation");
    }

    /// <summary>
    /// Plays the blast sound once, then turns on one star-blast effect every 0.2 seconds in array
    /// order.
    /// </summary>
    IEnumerator StarBlastAnimation()
    {
        if (sound.isOn)
        {
            StarBlastAS.Play();
        }
        for (int i = 0; i < starBlast.Length; i++)
        {
            yield return new WaitForSeconds(0.2f);
            starBlast[i].SetActive(true);
        }

        base.StopCoroutine("StarBlastAnimation");

    }

    public void SoundOnOff()
    {
        DataManager.instance.BgSound = sound.isOn;
        DataManager.instance.Save();
    }

    // App is paused, Pasued and Resume
    void OnApplicationPause(bool paused)
    {

		// Runs on both pause and resume; Paused acts only while the clock runs, so a resume with
		// the clock already stopped changes nothing.
		Paused ();

        Debug.Log("APP PAUSED: " + paused);
        if (!paused)
        {
            Debug.Log("RESUMING...");
        }
    }

    /// <summary>
    /// Only while the clock runs: stops it through SwitchTimer and shows the pause menu at full
    /// scale with its animator cleared. With the clock already stopped, for example under a popup,
    /// nothing happens.
    /// </summary>
    private void Paused()
    {
        if (timerBool)
        {
            SwitchTimer();
            pauseMenu.SetActive(true);
            pauseCollider.SetActive(true);

            pauseScreen.GetComponent<Animator>().runtimeAnimatorController = null;

            pauseScreen.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
        }
    }

    /// <summary>
    /// Flips open-tile highlighting and, the first time only, hides the tip and stores key a so
    /// Start never shows it again.
    /// </summary>
    public void Highlight()
    {
        highlightOpenTiles = !highlightOpenTiles;
        if (!PlayerPrefs.HasKey("a"))
        {
            heighlightInfo.gameObject.SetActive(false);
            PlayerPrefs.SetInt("a", 1);
        }
    }

    /// <summary>
    /// Mirrors the music toggle into DataManager and the background source's mute, restarting
    /// playback when unmuted.
    /// </summary>
    public void MuteSound()
    {
        DataManager.instance.BgSound = music.isOn;
        SoundManager._instance.bgSound.mute = !music.isOn;
        if (!SoundManager._instance.bgSound.mute)
        {
            SoundManager._instance.bgSound.Play();
        }
    }

    /// <summary>
    /// Mirrors the sound toggle into DataManager and the button and popup sources' mute, and plays
    /// the button sound as feedback when unmuted.
    /// </summary>
    public void MuteOtherSound()
    {
        DataManager.instance.OtherSound = sound.isOn;
        buttonSound.mute = !sound.isOn;
        popUpSound.mute = !sound.isOn;
        if (!buttonSound.mute)
        {
            buttonSound.Play();
        }
    }
    /// <summary>
    /// Flips the flag that both runs the clock and gates tile input in Update.
    /// </summary>
    public void SwitchTimer()
    {
        timerBool = !timerBool;
    }

    /// <summary>
    /// Sets the parent tile's selected background by face group: Tile:0 to 4 use entry 0, 5 to 8
    /// entry 1, 9 to 13 entry 2, 14 to 17 entry 3, 18 to 22 entry 4, 23 to 26 entry 5, 27 to 30
    /// entry 6, 31 to 34 entry 7, Flower 8 and Season 9. Example: Tile:15 uses entry 3. Any other
    /// name leaves the sprite unchanged, which is why golden tiles use entry 10 directly.
    /// </summary>
    private void CheckTileNameAndAssignColorSelected(GameObject tile)
    {
        if (tile.name == "Tile:0" || tile.name == "Tile:1" || tile.name == "Tile:2" || tile.name == "Tile:3" || tile.name == "Tile:4")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[0];
        }
        else if (tile.name == "Tile:5" || tile.name == "Tile:6" || tile.name == "Tile:7" || tile.name == "Tile:8")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[1];
        }
        else if (tile.name == "Tile:9" || tile.name == "Tile:10" || tile.name == "Tile:11" || tile.name == "Tile:12" || tile.name == "Tile:13")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[2];
        }
        else if (tile.name == "Tile:14" || tile.name == "Tile:15" || tile.name == "Tile:16" || tile.name == "Tile:17")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[3];
        }
        else if (tile.name == "Tile:18" || tile.name == "Tile:19" || tile.name == "Tile:20" || tile.name == "Tile:21" || tile.name == "Tile:22")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[4];
        }
        else if (tile.name == "Tile:23" || tile.name == "Tile:24" || tile.name == "Tile:25" || tile.name == "Tile:26")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[5];
        }
        else if (tile.name == "Tile:27" || tile.name == "Tile:28" || tile.name == "Tile:29" || tile.name == "Tile:30")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[6];
        }
        else if (tile.name == "Tile:31" || tile.name == "Tile:32" || tile.name == "Tile:33" || tile.name == "Tile:34")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[7];
        }
        else if (tile.name == "Tile:Flower")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[8];
        }
        else if (tile.name == "Tile:Season")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBgSelected[9];
        }
    }

    /// <summary>
    /// The same face grouping as the selected variant, drawing from ThematicBg for the unselected
    /// look.
    /// </summary>
    private void CheckTileNameAndAssignColor(GameObject tile)
    {
        if (tile.name == "Tile:0" || tile.name == "Tile:1" || tile.name == "Tile:2" || tile.name == "Tile:3" || tile.name == "Tile:4")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[0];
        }
        else if (tile.name == "Tile:5" || tile.name == "Tile:6" || tile.name == "Tile:7" || tile.name == "Tile:8")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[1];
        }
        else if (tile.name == "Tile:9" || tile.name == "Tile:10" || tile.name == "Tile:11" || tile.name == "Tile:12" || tile.name == "Tile:13")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[2];
        }
        else if (tile.name == "Tile:14" || tile.name == "Tile:15" || tile.name == "Tile:16" || tile.name == "Tile:17")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[3];
        }
        else if (tile.name == "Tile:18" || tile.name == "Tile:19" || tile.name == "Tile:20" || tile.name == "Tile:21" || tile.name == "Tile:22")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[4];
        }
        else if (tile.name == "Tile:23" || tile.name == "Tile:24" || tile.name == "Tile:25" || tile.name == "Tile:26")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[5];
        }
        else if (tile.name == "Tile:27" || tile.name == "Tile:28" || tile.name == "Tile:29" || tile.name == "Tile:30")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[6];
        }
        else if (tile.name == "Tile:31" || tile.name == "Tile:32" || tile.name == "Tile:33" || tile.name == "Tile:34")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[7];
        }
        else if (tile.name == "Tile:Flower")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[8];
        }
        else if (tile.name == "Tile:Season")
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[9];
        }
    }

    /// <summary>
    /// Leaves the tutorial by making stage 0, level 0 current, saving and loading GamePlay.
    /// </summary>
    public void SkipTutorial()
    {
        DataManager.instance.currentStageNo = 0;
        DataManager.instance.currentLevelNo = 0;
        DataManager.instance.Save();
        Application.LoadLevel("GamePlay");
    }
    /// <summary>
    /// Before step -1 it advances the step, saves and reloads this scene; at step -1 it shows the
    /// final tutorial popup half a second later.
    /// </summary>
    public void NextTutorial()
    {
        if (DataManager.instance.currentLevelNo != -1)
        {
            DataManager.instance.currentLevelNo++;
            DataManager.instance.Save();
            Application.LoadLevel(Application.loadedLevelName);
        }
        else
        {
            Invoke("PlayNextTutorial", 0.5f);
        }
    }

    /// <summary>
    /// Ends a tutorial step: leaves tutorial mode and shows the praise popup with a step-specific
    /// word. Step -1 also stops the clock, relabels the button Play, moves it and hides child 2.
    /// Steps outside -5 to -1 only play the sound.
    /// </summary>
    private void PlayNextTutorial()
    {
        if (sound.isOn)
        {
            popUpSound.Play();
        }
        
        switch (DataManager.instance.currentLevelNo)
        {
            case -5:
                tutotialTextInfoGo.SetActive(false);
                tutorialMode = false;
                tutorialPopUp.transform.GetChild(0).GetComponent<Text>().text = "Good Job";
                tutorialPopUp.GetComponent<Animator>().runtimeAnimatorController = scaleUp;
                break;
            case -4:
                tutorialMode = false;
                tutorialPopUp.transform.GetChild(0).GetComponent<Text>().text = "Nice Job";
                tutorialPopUp.GetComponent<Animator>().runtimeAnimatorController = scaleUp;
                break;
            case -3:
                tutorialMode = false;
                tutorialPopUp.transform.GetChild(0).GetComponent<Text>().text = "Very Good";
                tutorialPopUp.GetComponent<Animator>().runtimeAnimatorController = scaleUp;
                break;
            case -2:
                tutorialMode = false;
                tutorialPopUp.transform.GetChild(0).GetComponent<Text>().text = "Good";
                tutorialPopUp.GetComponent<Animator>().runtimeAnimatorController = scaleUp;
                break;
            case -1:
                tutorialMode = false;
                timerBool = false;
                tutorialPopUp.transform.GetChild(0).GetComponent<Text>().text = "Let's Play, Detective!";
                tutorialPopUp.GetComponent<Animator>().runtimeAnimatorController = scaleUp;
                tutorialPopUp.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Play";
                tutorialPopUp.transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector2(125, -250);
                tutorialPopUp.transform.GetChild(2).gameObject.SetActive(false);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Sets the instruction text for steps -5 to -1; steps -2 and -1 also load an arrow prefab from
    /// Resources and pin it to the hint or power-up button.
    /// </summary>
    public void TutorialInstructions()
    {
        switch (DataManager.instance.currentLevelNo)
        {
            case -5:
                tutotialTextInfoTxt.text = "Click The Matching Tiles To Clear Them And Earn 10 Coins.";
                break;
            case -4:
                tutotialTextInfoTxt.text = "Flower and Season tiles match with any other tile of the same group.";
                break;
            case -3:
                tutotialTextInfoTxt.text = "Clear All Tiles To Reveal And Collect Golden Tiles To Earn 50 Coins.";
                break;
            case -2:
                GameObject hintArrow = Instantiate(Resources.Load("AnimObject/ArrowHintTutorial") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                hintArrow.transform.SetParent(hintButton.transform);
                hintArrow.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                tutotialTextInfoTxt.text = "Hint helps you by pointing out a matching pair.";
                break;
            case -1:
                GameObject powerUpArrow = Instantiate(Resources.Load("AnimObject/ArrowPowerUpTutorial") as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                powerUpArrow.transform.SetParent(powerUp.transform);
                powerUpArrow.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
                tutotialTextInfoTxt.text = "Each Power Up Usage Costs 500 Coins.";
                break;


            default:
                break;
        }
    }


    //Loading Screen
    public IEnumerator DisplayLoading(string sceneName)
    {
        // Shows the loading screen at zero, waits three seconds, then loads the scene
        // asynchronously and copies its progress into the slider each frame until it is done.
        LoadingScreen.SetActive(true);
        LoadingSlider.value = 0f;
		yield return new WaitForSeconds(3f);
        AsyncOperation loading = Application.LoadLevelAsync(sceneName);
        while (!loading.isDone)
        {
            LoadingSlider.value = loading.progress;
            yield return null;
        }
    }

    /// <summary>
    /// Loads Bg/Level_ followed by the stage number from Resources, e.g. stage 3 gives Bg/Level_3,
    /// into the loading screen's first child image; a missing asset yields null.
    /// </summary>
    private void LoadBackgroundFromResources(int stageNo)
    {
        backgroundSprite = null;
        backgroundSprite = Resources.Load<Sprite>("Bg/Level_" + stageNo);
        LoadingScreen.transform.GetChild(0).GetComponent<Image>().sprite = backgroundSprite;
    }

    /// <summary>
    /// Display name for pack indices 0 to 11, two per theme; any other index returns an empty
    /// string.
    /// </summary>
    private string packName(int packNo)
    {
        string packNameValue = string.Empty;
        switch (packNo)
        {
            case 0:
                packNameValue = "Egypt 1";
                break;
            case 1:
                packNameValue = "Egypt 2";
                break;
            case 2:
                packNameValue = "India 1";
                break;
            case 3:
                packNameValue = "India 2";
                break;
            case 4:
                packNameValue = "China 1";
                break;
            case 5:
                packNameValue = "China 2";
                break;
            case 6:
                packNameValue = "Mayan 1";
                break;
            case 7:
                packNameValue = "Mayan 2";
                break;
            case 8:
                packNameValue = "Roman 1";
                break;
            case 9:
                packNameValue = "Roman 2";
                break;
            case 10:
                packNameValue = "Royal 1";
                break;
            case 11:
                packNameValue = "Royal 2";
                break;
            default:
                break;
        }
        return packNameValue;
    }

    /// <summary>
    /// Hides obj after two seconds; isRunning covers that span so a second message cannot start
    /// meanwhile.
    /// </summary>
    IEnumerator GameObjectSetActiveFalse(GameObject obj)
    {
        isRunning = true;
        yield return new WaitForSeconds(2f);
        obj.SetActive(false);
        base.StopCoroutine("GameObjectSetActiveFalse");
        isRunning = false;
    }

    /// <summary>
    /// Shows the uncharged-hint message for two seconds unless another message is already showing.
    /// </summary>
    public void HintNotChargedMsg()
    {
        if (!isRunning)
        {
            hintMsg.SetActive(true);
            StartCoroutine("GameObjectSetActiveFalse", hintMsg);
        }
    }
    /// <summary>
    /// Shows msg for two seconds, or a fixed all-used message when every power-up is spent, unless
    /// another message is showing.
    /// </summary>
    public void NotEnoughCoins(string msg)
    {
        if (!isRunning)
        {
            if (randomRemovePowerUpUsed && shufflePowerUpUsed && explodePowerUpUsed && swapPowerUpUsed)
            {
                powerUpMsg.transform.GetChild(0).GetComponent<Text>().text = "You have used all power ups in this level.";
            }
            else
            {
                powerUpMsg.transform.GetChild(0).GetComponent<Text>().text = msg;
            }
            powerUpMsg.SetActive(true);
            StartCoroutine("GameObjectSetActiveFalse", powerUpMsg);
        }
    }

    /// <summary>
    /// Re-enables the pause button that YesUsePowerUp disables before a shuffle.
    /// </summary>
    private void pauseActive()
    {
        pauseButton.interactable = true;
    }
}
