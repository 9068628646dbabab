/*
 * Builds the stage-selection screen from saved progress. Start wraps every button under child 2 of
 * each level screen in a StageLevelContainer, then sets each button's interactability, its star
 * icons, each stage's lock overlay and a sparkle on the current level from DataManager. A level
 * button calls LoadLevel, which writes the chosen stage and level into DataManager, saves, and
 * runs DisplayLoading to load the GamePlay scene behind a loading screen. An optional pop-up,
 * driven by DataManager.levelScreenPopUpBool, is dismissed through OKButtonEvent, which clears
 * that flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelScreenManager : MonoBehaviour
{
    public static LevelScreenManager instance;

    public AudioSource buttonSound;
    public GameObject levelspark;

    public GameObject[] levelScreen;
    public GameObject LoadingScreen;
    public Slider LoadingSlider;

    /// <summary>
    /// Not set in this class; LoadLevel reads it as the stage of the clicked level.
    /// </summary>
    public int stageSelected;
    public int levelSelected;

    public RuntimeAnimatorController popUpScaleUp;
    public RuntimeAnimatorController transFadeIn;
    public RuntimeAnimatorController LevelSparkleEffect;
    public GameObject popUpGO;
    public GameObject trasparentGO;

    /// <summary>
    /// One list per level screen, each holding that screen's level buttons in sibling order, so
    /// lvl[stage][level] lines up with DataManager's [stage, level] arrays.
    /// </summary>
    public List<StageLevelContainer>[] lvl;

    /// <summary>
    /// Only its dimensions are read, as the loop bounds in unlock.
    /// </summary>
    public bool[,] locked;
    public Button unlockAll;

    public int totalLevels;

    Animator popUpAnim;
    Animator transAnim;
    Sprite backgroundSprite;
    Text popUpText;

    void Awake()
    {

        instance = this;
		// The first level of the first stage is made playable and saved before any screen code
		// reads the unlock table.
		DataManager.instance.unlock[0, 0] =true;
           DataManager.instance.Save();
    }
   
    void Start()
    {
        // LoadLevel can store a negative level number (-5 for level 0 on the snapper's first
        // page); it is set back to 0 here so the sparkle lookup at the end of Start gets a valid
        // child index.
        if (DataManager.instance.currentLevelNo < 0)
        {
            DataManager.instance.currentLevelNo = 0;
            DataManager.instance.Save();
        }
        // Music is restarted only when coming back from GamePlay; after this check the stored
        // scene name becomes this scene's.
        if (DataManager.instance.currentSceneName == "GamePlay")
        {
            SoundManager._instance.Play();
        }
        DataManager.instance.currentSceneName = Application.loadedLevelName;
        DataManager.instance.Save();
		
        buttonSound.mute = !DataManager.instance.OtherSound;
        LoadingScreen.SetActive(false);
        popUpAnim = popUpGO.GetComponent<Animator>();
        transAnim = trasparentGO.GetComponent<Animator>();
        popUpText = popUpGO.transform.GetChild(0).GetComponent<Text>();
        if (DataManager.instance.levelScreenPopUpBool)
        {
            popUpAnim.runtimeAnimatorController = popUpScaleUp;
            trasparentGO.SetActive(true);
            transAnim.runtimeAnimatorController = transFadeIn;
            // Until the last level of the last stage has three stars, the pop-up shows how many
            // stars the next stage still needs, e.g. a target of 30 with 22 collected shows 8.
            if (DataManager.instance.stars[11, 14] != 3)
            {
                popUpText.text = "To Unlock " + Constants.stageName[DataManager.instance.currentStageNo + 1] + ". You Need " + (Constants.targetGoldenTile[DataManager.instance.currentStageNo] - DataManager.instance.sectionTotalGoldenTileCount[DataManager.instance.currentStageNo]) + " more Stars.";
            }
            else
            {
                popUpText.text = "Congratulations Detective you solve the mistry";
            }
        }
        else
        {
           
            trasparentGO.SetActive(false);
        }
        locked = new bool[12, 15];
        lvl = new List<StageLevelContainer>[levelScreen.Length];
        for (int i = 0; i < lvl.Length; i++)
        {
            lvl[i] = new List<StageLevelContainer>();
        }
        for (int i = 0; i < levelScreen.Length; i++)
        {
            for (int j = 0; j < levelScreen[i].transform.GetChild(2).transform.childCount; j++)
            {
				lvl[i].Add(new StageLevelContainer(levelScreen[i].transform.GetChild(2).transform.GetChild(j).gameObject));
            }
        }
        
        // Walks the saved unlock table, so every screen must hold at least unlock.GetLength(1)
        // buttons or lvl[i][j] throws. Each button's star icons, under its child 2, are all hidden
        // first, then SetStarts turns on as many as the saved star count.
        for (int i = 0; i < DataManager.instance.unlock.GetLength(0); i++)
        {
            for (int j = 0; j < DataManager.instance.unlock.GetLength(1); j++)
            {
                lvl[i][j].level.GetComponent<Button>().interactable = DataManager.instance.unlock[i, j];
                for (int k = 0; k < lvl[i][j].level.transform.GetChild(2).transform.childCount; k++)
                {
                    lvl[i][j].level.transform.GetChild(2).transform.GetChild(k).gameObject.SetActive(false);
                }
                SetStarts(i, j, DataManager.instance.stars[i, j]);

            }
        }

        // Child 3 of a level screen is its lock overlay, shown exactly when that stage's first
        // level is not interactable.
        for (int i = 0; i < lvl.Length; i++)
        {
            if (lvl[i][0].level.GetComponent<Button>().interactable)
            {
                levelScreen[i].transform.GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                levelScreen[i].transform.GetChild(3).gameObject.SetActive(true);
            }
        }
		
        // The sparkle is parented to the current level's button, which needs currentStageNo and
        // currentLevelNo to be valid indices.
        GameObject sparkle = Instantiate(levelspark) as GameObject;
        sparkle.transform.SetParent(levelScreen[DataManager.instance.currentStageNo].transform.GetChild(2).transform.GetChild(DataManager.instance.currentLevelNo).transform);
		sparkle.GetComponent<RectTransform>().anchoredPosition = new Vector2(40, -40);
    }


    void Update()
    {
    }

    /// <summary>
    /// Makes every button in the 12 by 15 grid interactable and refreshes the overlays;
    /// DataManager.unlock is not changed, so the next Start restores the saved state.
    /// </summary>
    public void unlock()
    {
        for (int i = 0; i < locked.GetLength(0); i++)
        {
            for (int j = 0; j < locked.GetLength(1); j++)
            {
                lvl[i][j].level.GetComponent<Button>().interactable = true;
            }
        }
        for (int i = 0; i < lvl.Length; i++)
        {
            if (lvl[i][0].level.GetComponent<Button>().interactable)
            {
                levelScreen[i].transform.GetChild(3).gameObject.SetActive(false);
            }
            else
            {
                levelScreen[i].transform.GetChild(3).gameObject.SetActive(true);
            }
        }
        
    }


    public void LoadLevel(int levelNo)
    {
        print(stageSelected + ":" + levelNo);
        // On the snapper's first page, level 0 stores stage 0 and level -5 instead; Start sets
        // that back to 0 on the next visit. The background is picked before the coroutine runs, so
        // the loading screen shows the chosen stage's image.
        if (DragSnapper.instance.CurrentTarget == 0 && levelNo == 0)
        {
            stageSelected = 0;
            levelNo = -5;
        }
        DataManager.instance.currentStageNo = stageSelected;
        DataManager.instance.currentLevelNo = levelNo;
        LoadBackgroundFromResources(stageSelected);
        DataManager.instance.Save();
        DragSnapper.instance.Previous.gameObject.SetActive(false);
        DragSnapper.instance.Next.gameObject.SetActive(false);
        StartCoroutine(DisplayLoading("GamePlay"));
    }

    void SetStarts(int stageNo, int levelNo, int noOfStars)
    {
        // Turns on the first noOfStars icons; the count must not exceed the number of icons under
        // the button's child 2.
        for (int i = 0; i < noOfStars; i++)
        {
            lvl[stageNo][levelNo].level.transform.GetChild(2).transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    public void BackClicked()
    {
        Application.LoadLevel("MainMenu");
    }

    public void OKButtonEvent()
    {
        StartCoroutine("Ok");
    }

    /// <summary>
    /// The flag is cleared and saved at once; the overlay is hidden only after a 0.3 s delay.
    /// </summary>
    IEnumerator Ok()
    {
        DataManager.instance.levelScreenPopUpBool = false;
        DataManager.instance.Save();
        yield return new WaitForSeconds(0.3f);
        trasparentGO.SetActive(false);
        StopCoroutine("Ok");
    }
    //Loading Screen 
    public IEnumerator DisplayLoading(string sceneName)
    {
        LoadingScreen.SetActive(true);
        LoadingSlider.value = 0f;
        // The loading screen stays up at least 3 s before loading starts; the slider then follows
        // the async progress each frame until the load is done.
        yield return new WaitForSeconds(3F);
        AsyncOperation loading = Application.LoadLevelAsync(sceneName);
       
        while (!loading.isDone)
        {
            LoadingSlider.value = loading.progress;
            yield return null;
        }
    }
    void LoadBackgroundFromResources(int stageNo)
    {
        backgroundSprite = null;
        // Loads the Sprite at Resources path Bg/Level_<stageNo>, e.g. Bg/Level_3 for stage 3; if
        // no such asset exists the image gets a null sprite.
        backgroundSprite = Resources.Load("Bg/Level_" + stageNo, typeof(Sprite)) as Sprite;
        LoadingScreen.transform.GetChild(0).GetComponent<Image>().sprite = backgroundSprite;
    }
}
