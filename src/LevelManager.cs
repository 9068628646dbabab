/*
 * Builds a layered tile-grid level when the scene starts. Start copies the current level and stage
 * numbers from DataManager and passes them to SelectLevel. SelectLevel fills the public layout and
 * scoring fields from a nested switch, first on stage and then on level. SelectLevel always ends
 * by calling CreateLevel. CreateLevel measures the tile sprite, allocates a slot array for the
 * layers and a fresh rows-by-columns tile grid and flag grid for each layer. It hands these to
 * GanarateLevel.instance.CreateNewLevel once per layer, then calls
 * LevelConstructor.instance.CreatePattern once. Awake publishes the component through the static
 * instance field, and changeLevel raises the level number, saves it and reloads the scene, which
 * runs the whole sequence again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The public fields are both Inspector settings and shared level state. For a matched stage and
/// level, the values SelectLevel writes replace whatever the Inspector supplied. Any field a given
/// case does not assign keeps its earlier value, whether that came from the Inspector or from an
/// earlier case.
/// </summary>
public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Awake assigns this without any check, so if a scene holds more than one LevelManager, the
	/// last one to wake wins. Code that reads it before any Awake has run sees null.
	/// </summary>
	public static LevelManager instance;

	public Button chnageLevel;

	/// <summary>
	/// This is the level index within the current stage, copied from DataManager in Start and
	/// raised by one in changeLevel. Only stage 0 has cases for negative values (-5 to -1). In
	/// every other stage, a negative number falls to an empty default.
	/// </summary>
	public int levelNum;
    /// <summary>
    /// Chooses the outer branch in SelectLevel; stages 0 to 11 have branches. The value is passed
    /// unchanged to CreateNewLevel and CreatePattern. CreateLevel reads this field directly,
    /// because stageNo is not one of its parameters.
    /// </summary>
    public int stageNo;
	/// <summary>
	/// The number of stacked grids. SelectLevel sets it between 2 and 5, depending on stage and
	/// level. CreateLevel uses it both as the length of layerContainer and as the count of
	/// CreateNewLevel calls. ResetLayers loops over the same count, so it should not change between
	/// building and resetting.
	/// </summary>
	public int noOfLayers;
    /// <summary>
    /// This object is passed to every CreateNewLevel call along with tilePrefab. This class never
    /// instantiates it or reads from it.
    /// </summary>
    public GameObject layer; 
	/// <summary>
	/// A starting coordinate written at the top of each stage branch. posX is -3.1 in stage 0, -3.5
	/// in stage 1, -4 in stage 2, -4.2 in stage 3 and -5 from stage 4 on. posY is 1.5 in every
	/// branch. No method in this class reads either value back.
	/// </summary>
	public float posX;
    public float posY;

	/// <summary>
	/// Grid height and width for every layer. Each case sets rows to 4. columns is 8 in stage 0, 9
	/// in stage 1, 10 in stage 2, 11 in stage 3 and 12 from stage 4 on. A single layer therefore
	/// holds 32, 36, 40, 44 or 48 cells.
	/// </summary>
	public int rows;
	public int columns;

    public GameObject tilePrefab;
    public Button create0;

    /// <summary>
    /// A tile grid indexed [row, column]. CreateLevel allocates a new one for each layer, so once
    /// it finishes, this field refers to the grid that went to the final CreateNewLevel call.
    /// ResetLayers walks this field with the current rows and columns as bounds.
    /// </summary>
    public GameObject[,] tileGameObject;
    /// <summary>
    /// Same [row, column] shape as tileGameObject, and also reallocated for each layer. A newly
    /// created bool array starts with every entry false, so each layer begins with no flags set.
    /// </summary>
    public bool[,] openTile;

    /// <summary>
    /// Spacing and offset values written at the top of each stage branch. fixedDiffX is 0.35,
    /// fixedOffsetDiffX is 0.14 and fixedOffsetDiffY is -0.1 in every branch. fixedDiffY is 0.62
    /// everywhere except stage 5, which uses 0.65. This class only writes these values.
    /// </summary>
    public float fixedDiffX;
    public float fixedDiffY;
    public float fixedOffsetDiffX;
    public float fixedOffsetDiffY;

    /// <summary>
    /// Set in CreateLevel from the bounds of the tile prefab's sprite. These bounds are in the
    /// sprite's own local units, so any scale on the prefab's transform is not included in these
    /// numbers.
    /// </summary>
    public float tileWidth;
    public float tileHeight;
    public int layerOrderStartFrom;

    /// <summary>
    /// Holds one slot per layer. CreateLevel allocates it with length noOfLayers and passes the
    /// whole array, together with the layer index, to every CreateNewLevel call. ResetLayers
    /// destroys entries 0 to noOfLayers-1.
    /// </summary>
    public GameObject[] layerContainer;

    public List<TileInfoContainer> tileInfo;

    public int imgNum;

    /// <summary>
    /// Written for each level. In stage 0 tutorial levels -5, -4, -2 and -1 it is -1, and level -3
    /// sets it to 1. Regular levels use values from 5 to 15. Nothing in this class reads it.
    /// </summary>
    public int noOfGoldenTilePair;

    /// <summary>
    /// Star thresholds written for each level. For levels 0 to 14 in all stages, oneStar is 1,
    /// threeStar equals noOfGoldenTilePair, and twoStar lies between them. For example, 10 golden
    /// pairs go with twoStar 8 and threeStar 10, and 15 golden pairs go with twoStar 12.
    /// </summary>
    public int oneStar;
    public int twoStar;
    public int threeStar;

    /// <summary>
    /// Only the stage-0 cases -5 to -1 assign this: 3, 4, 4, 1 and 4, from -5 up to -1. Regular
    /// level cases never touch it, so after a tutorial level has run it keeps the tutorial value.
    /// </summary>
    public int noOfPairsTutorialMode;

    #region UNITY_INTERFACE

    /// <summary>
    /// Unity runs Awake on active objects before any Start in the scene. That puts instance in
    /// place before other scripts' Start methods read it.
    /// </summary>
    private void Awake ()
	{
		instance = this;
	}

    /// <summary>
    /// Copies the level and stage, then builds the level in the same frame. DataManager.instance
    /// must already be assigned when this runs. If it is null, the first line throws and no level
    /// is built.
    /// </summary>
    private void Start()
	{
		levelNum = DataManager.instance.currentLevelNo;
        stageNo = DataManager.instance.currentStageNo;
        
        // The arguments are the fields just assigned. Inside SelectLevel, the parameters with the
        // same names hide those fields, and they hold identical values.
        SelectLevel(levelNum, stageNo);

	}

    #endregion



    /// <summary>
    /// Raises levelNum by one, stores it in PlayerPrefs under the key "level", then reloads the
    /// scene at the last loaded build index. Reloading destroys this component and creates a new
    /// one. The new component runs Awake and Start again and reads its level from DataManager, not
    /// from the field changed here.
    /// </summary>
    public void changeLevel()
	{
		levelNum++;

		// PlayerPrefs keeps the value across sessions. This class never reads the "level" key
		// back.
		PlayerPrefs.SetInt ("level", levelNum);

		// Application.loadedLevel is the build index of the scene that is already loaded, so this
		// reloads the same scene rather than moving to another one.
		Application.LoadLevel (Application.loadedLevel);
	}

    /// <summary>
    /// Destroys the tiles in the grid that tileGameObject currently refers to, along with the first
    /// noOfLayers layer containers. Unity's Destroy is deferred to the end of the frame, so these
    /// objects still exist for the rest of the current frame. The loop bounds come from noOfLayers,
    /// rows and columns as they are now. Those values must not exceed the sizes CreateLevel
    /// allocated, or the indexing goes out of range.
    /// </summary>
    private void ResetLayers()
	{
        for (int l = 0; l < noOfLayers; l++)
        {
            // The grid is indexed row first and column second, matching how CreateLevel allocates
            // it as rows by columns. For example, a 4 by 12 grid gives 48 Destroy calls on each
            // pass.
            for (int r = 0; r < rows; r++)
            {
                for (int c = 0; c < columns; c++)
                {
                    Destroy(tileGameObject[r, c]);
                }
            }
            // Removes container l after the tile cells have been queued for destruction.
            // layerContainer needs at least noOfLayers entries for this to stay in range.
            Destroy(layerContainer[l]);
        }
    }

    /// <summary>
    /// A table lookup followed by the build. The outer switch on stageNo sets the shared spacing
    /// values and, from stage 1 on, oneStar. The inner switch on levelNum sets the layer count,
    /// grid size, golden-pair count and remaining star thresholds. An unmatched stage or level hits
    /// an empty default, and CreateLevel still runs with whatever the fields already hold.
    /// </summary>
    private void SelectLevel(int levelNum, int stageNo)
    {
        // Stages 0 to 11 have branches. Stage 0 is the only one with tutorial levels below zero,
        // and the only one that sets oneStar inside each level case instead of once per stage.
        switch (stageNo)
        {
            // Stage 0 uses 8 columns, so each layer has 4 × 8 = 32 cells. Its posX of -3.1 is the
            // smallest leftward offset of any stage.
            case 0:
                posX = -3.1f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;
                
                // Levels -5 to 7 use 2 layers (64 cells in total), and levels 8 to 14 use 3 layers
                // (96 cells).
                switch (levelNum)
                {
                    // The tutorial cases -5 to -1 share the 2-layer 4 by 8 grid. They differ only
                    // in the tutorial pair count, the golden-pair value and the star thresholds.
                    // Case -5 is the only tutorial case with all three thresholds at 1.
                    case -5:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        // -1 is stored exactly as written. This class gives it no special
                        // handling.
                        noOfGoldenTilePair = -1;

                        noOfPairsTutorialMode = 3;

                        oneStar = 1;
                        twoStar = 1;
                        threeStar = 1;
                        break;
                    // Same grid as -5, but with 4 tutorial pairs. Cases -4 to -1 all set oneStar,
                    // twoStar and threeStar to 15.
                    case -4:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = -1;

                        noOfPairsTutorialMode = 4;

                        oneStar = 15;
                        twoStar = 15;
                        threeStar = 15;
                        break;
                    // The only tutorial case whose golden-pair value is positive (1). The other
                    // tutorial cases write -1.
                    case -3:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 1;

                        noOfPairsTutorialMode = 4;

                        oneStar = 15;
                        twoStar = 15;
                        threeStar = 15;
                        break;
                    // Tutorial pair count 1, the lowest of the five tutorial cases.
                    case -2:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = -1;

                        noOfPairsTutorialMode = 1;

                        oneStar = 15;
                        twoStar = 15;
                        threeStar = 15;
                        break;
                    case -1:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = -1;

                        noOfPairsTutorialMode = 4;

                        oneStar = 15;
                        twoStar = 15;
                        threeStar = 15;
                        break;
                    // Regular levels 0 to 14 leave noOfPairsTutorialMode untouched. In this stage
                    // the golden pairs run 5, 6, 7, 8, 9, 10 for levels 0 to 5, repeat 5 to 10 for
                    // levels 6 to 11, then go 9, 5 and 15 for levels 12 to 14.
                    case 0:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        // oneStar is set here because this stage has no stage-wide assignment.
                        // threeStar matches the 5 golden pairs, and twoStar sits at 3 between
                        // them.
                        oneStar = 1;
                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        oneStar = 1;
                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        oneStar = 1;
                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        oneStar = 1;
                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        oneStar = 1;
                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        oneStar = 1;
                        twoStar = 8;
                        threeStar = 10;
                        break;
                    case 6:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        oneStar = 1;
                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 2;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        oneStar = 1;
                        twoStar = 4;
                        threeStar = 6;
                        break;
                    // The layer count changes from 2 to 3 here, so CreateLevel allocates three 4
                    // by 8 grids, 96 cells in total, and makes three CreateNewLevel calls.
                    case 8:
                        noOfLayers = 3;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        oneStar = 1;
                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 9:
                        noOfLayers = 3;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        oneStar = 1;
                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 10:
                        noOfLayers = 3;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        oneStar = 1;
                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 11:
                        noOfLayers = 3;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        oneStar = 1;
                        twoStar = 8;
                        threeStar = 10;
                        break;
                    case 12:
                        noOfLayers = 3;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        oneStar = 1;
                        twoStar = 6;
                        threeStar = 9;
                        break;
                    // Level 13 of stage 0 drops back to 5 golden pairs with twoStar 3. Stages 1 to
                    // 11 use 12 golden pairs and twoStar 9 at this level.
                    case 13:
                        noOfLayers = 3;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        oneStar = 1;
                        twoStar = 3;
                        threeStar = 5;
                        break;
                    // The largest stage-0 setting: 3 layers, 15 golden pairs, and twoStar 12.
                    case 14:
                        noOfLayers = 3;

                        columns = 8;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        oneStar = 1;
                        twoStar = 12;
                        threeStar = 15;
                        break;
                    // Any other level number in stage 0 skips the per-level fields, but posX, posY
                    // and the four spacing values above have already been overwritten for stage 0.
                    default:
                        break;
                }
                break;
            // Stage 1 widens the grid to 9 columns (36 cells per layer) and moves posX to -3.5.
            // oneStar is set once before the level switch, so it becomes 1 even when the level
            // number matches no case.
            case 1:
                posX = -3.5f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;

                oneStar = 1;

                switch (levelNum)
                {
                    // Levels 0 to 9 use 2 layers (72 cells), levels 10 to 13 use 3 layers (108
                    // cells), and level 14 uses 4 layers (144 cells).
                    case 0:
                        noOfLayers = 2;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 2;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 2;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 2;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 2;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 2;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 2;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;

                        break;
                    case 7:
                        noOfLayers = 2;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;

                        break;
                    case 8:
                        noOfLayers = 2;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;

                        break;
                    case 9:
                        noOfLayers = 2;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;

                        break;
                    // The first 3-layer level of stage 1. CreateLevel makes three 4 by 9 grids and
                    // three CreateNewLevel calls.
                    case 10:
                        noOfLayers = 3;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 11:
                        noOfLayers = 3;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 12:
                        noOfLayers = 3;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 13:
                        noOfLayers = 3;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    // The only 4-layer level in stage 1: 4 × 36 = 144 cells across four grids.
                    case 14:
                        noOfLayers = 4;

                        columns = 9;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    default:
                        break;
                }
                break;
            // Stage 2 uses 10 columns, so each layer has 40 cells, and posX is -4. The other
            // spacing values match stage 0.
            case 2:
                posX = -4f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;

                oneStar = 1;

                switch (levelNum)
                {
                    // Levels 0 to 4 use 2 layers (80 cells), levels 5 to 12 use 3 layers (120
                    // cells), and levels 13 and 14 use 4 layers (160 cells).
                    case 0:
                        noOfLayers = 2;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 2;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 2;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;

                        break;
                    case 3:
                        noOfLayers = 2;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;

                        break;
                    case 4:
                        noOfLayers = 2;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    // The layer count steps up to 3 here. From this level on, CreateLevel
                    // allocates three 4 by 10 grids.
                    case 5:

                        noOfLayers = 3;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 3;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 3;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;

                        break;
                    case 8:
                        noOfLayers = 3;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;

                        break;
                    case 9:
                        noOfLayers = 3;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;

                        break;
                    case 10:
                        noOfLayers = 3;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 11:
                        noOfLayers = 3;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 12:
                        noOfLayers = 3;
                        
                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    // The first 4-layer level of stage 2: 4 × 40 = 160 cells, with 12 golden pairs
                    // and twoStar 9.
                    case 13:
                        noOfLayers = 4;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    case 14:
                        noOfLayers = 4;

                        columns = 10;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    
                    default:
                        break;
                }

                break;
            // Stage 3 uses 11 columns (44 cells per layer) and posX -4.2.
            case 3:
                posX = -4.2f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;

                oneStar = 1;

                // Only levels 0 and 1 use 2 layers (88 cells). Levels 2 to 11 use 3 layers (132
                // cells), and levels 12 to 14 use 4 layers (176 cells).
                switch (levelNum)
                {
                    case 0:
                        noOfLayers = 2;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 2;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    // The switch to 3 layers comes earlier here than in stages 1 and 2, at level
                    // 2, giving 3 × 44 = 132 cells.
                    case 2:
                        noOfLayers = 3;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 3;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 3;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 3;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 3;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 3;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 8:
                        noOfLayers = 3;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 9:
                        noOfLayers = 3;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 10:
                        noOfLayers = 3;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 11:
                        noOfLayers = 3;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    // 4 layers from this level on: 4 × 44 = 176 cells.
                    case 12:
                        noOfLayers = 4;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 13:
                        noOfLayers = 4;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    case 14:
                        noOfLayers = 4;

                        columns = 11;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    default:
                        break;
                }

                break;
            // Stage 4 is the first stage with 12 columns and posX -5. Every later stage branch
            // keeps those values, so each layer from here on has 48 cells.
            case 4:
                posX = -5f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;

                oneStar = 1;
                
                // No level in this stage uses 2 layers. Levels 0 to 10 use 3 layers (144 cells),
                // and levels 11 to 14 use 4 layers (192 cells).
                switch (levelNum)
                {
                    case 0:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 8:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 9:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 10:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    // 4 layers from level 11: 4 × 48 = 192 cells.
                    case 11:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 12:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 13:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    case 14:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    default:
                        break;
                }

                break;
            // Stage 5 matches stage 4 except that fixedDiffY is 0.65 instead of 0.62.
            case 5:
                posX = -5f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.65f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;

                oneStar = 1;

                // All fifteen levels in stage 5 use 3 layers (144 cells), so this is the only
                // stage from 4 on that never reaches 4 layers.
                switch (levelNum)
                {
                    case 0:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 8:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 9:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 10:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 11:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 12:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 13:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    case 14:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    default:
                        break;
                }

                break;
            // Stage 6 uses the same position and spacing values as stage 4.
            case 6:
                posX = -5f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;

                oneStar = 1;

                // Levels 0 to 9 use 3 layers (144 cells), and levels 10 to 14 use 4 layers (192
                // cells). Golden pairs and star thresholds follow the same pattern as stages 1 to
                // 5.
                switch (levelNum)
                {
                    case 0:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 8:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 9:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 10:
                        // The first 4-layer level in stage 6.
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 11:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 12:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 13:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    case 14:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    default:
                        break;
                }

                break;
            // Stage 7 uses the same position and spacing values as stage 6. oneStar is set on the
            // next line, before the level switch, as in the other stages from 1 on.
            case 7:
                posX = -5f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;
                oneStar = 1;

                // Levels 0 to 8 use 3 layers, and levels 9 to 14 use 4 layers. This stage switches
                // to 4 layers one level earlier than stage 6.
                switch (levelNum)
                {
                    case 0:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 8:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 9:
                        // 4 layers from level 9: four 4 by 12 grids, 192 cells.
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 10:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 11:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 12:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 13:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    case 14:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    default:
                        break;
                }

                break;
            // Stage 8 matches stage 6 case for case: the same constants, 3 layers for levels 0 to
            // 9, 4 for levels 10 to 14, and the same golden-pair and star values.
            case 8:
                posX = -5f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;

                oneStar = 1;

                switch (levelNum)
                {
                    case 0:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 8:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 9:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 10:
                        // The first 4-layer level of stage 8.
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 11:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 12:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 13:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    case 14:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    default:
                        break;
                }

                break;
            // Stage 9 matches stage 4 case for case: 3 layers for levels 0 to 10, 4 for levels 11
            // to 14, and the same constants and scoring values.
            case 9:
                posX = -5f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;

                oneStar = 1;

                switch (levelNum)
                {
                    case 0:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 8:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 9:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 10:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 11:
                        // 4 layers from level 11 in this stage.
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 12:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 13:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    case 14:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    default:
                        break;
                }

                break;
            // Stage 10 uses the same constants as stage 4.
            case 10:
                posX = -5f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;

                oneStar = 1;

                // Levels 0 to 7 use 3 layers, and levels 8 to 14 use 4 layers. This is the
                // earliest switch to 4 layers of any 12-column stage before stage 11.
                switch (levelNum)
                {
                    case 0:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 3;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 8:
                        // 4 layers from level 8: 192 cells across four grids.
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 9:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 10:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 11:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 12:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 13:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    case 14:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    default:
                        break;
                }

                break;
            // Stage 11 keeps the 12-column layout, but starts every level at 4 layers or more.
            case 11:
                posX = -5f;
                posY = 1.5f;
                fixedDiffX = 0.35f;
                fixedDiffY = 0.62f;
                fixedOffsetDiffX = 0.14f;
                fixedOffsetDiffY = -0.1f;

                oneStar = 1;

                // Levels 0 to 13 use 4 layers (192 cells). Level 14 is the only case in the table
                // with 5 layers.
                switch (levelNum)
                {
                    case 0:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 1:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 2:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 3:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 4:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 5:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 6:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 5;

                        twoStar = 3;
                        threeStar = 5;
                        break;
                    case 7:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 6;

                        twoStar = 4;
                        threeStar = 6;
                        break;
                    case 8:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 7;

                        twoStar = 5;
                        threeStar = 7;
                        break;
                    case 9:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 8;

                        twoStar = 5;
                        threeStar = 8;
                        break;
                    case 10:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;
                        break;
                    case 11:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 10;

                        twoStar = 8;
                        threeStar = 10;

                        break;
                    case 12:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 9;

                        twoStar = 6;
                        threeStar = 9;

                        break;
                    case 13:
                        noOfLayers = 4;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 12;

                        twoStar = 9;
                        threeStar = 12;

                        break;
                    case 14:
                        // 5 layers: CreateLevel allocates five 4 by 12 grids, 240 cells in total,
                        // and makes five CreateNewLevel calls.
                        noOfLayers = 5;

                        columns = 12;
                        rows = 4;

                        noOfGoldenTilePair = 15;

                        twoStar = 12;
                        threeStar = 15;

                        break;
                    default:
                        break;
                }

                break;
            // A stage number outside 0 to 11 skips every assignment, so CreateLevel runs with
            // whatever values the fields hold, including Inspector values on the first load.
            default:
                break;
        }
        // This is reached after the switch on every path, matched or not, and it passes the field
        // values as they now stand.
        CreateLevel(levelNum, noOfLayers, columns, rows);

    }
    /// <summary>
    /// Builds the level one layer at a time. The parameters hide the fields of the same name, but
    /// SelectLevel passes those same fields, so the values agree. stageNo is not a parameter and is
    /// read from the field.
    /// </summary>
    private void CreateLevel(int levelNum, int noOfLayers, int columns, int rows)
    {
        // GetComponent returns null if the prefab has no SpriteRenderer, and this line then throws
        // before any layer is built. Width and height come from the sprite's bounds, not the
        // rendered on-screen size.
        tileWidth = tilePrefab.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
        tileHeight = tilePrefab.GetComponent<SpriteRenderer>().sprite.bounds.size.y;

        // The array length equals the layer count. If noOfLayers is 0, the loop below does not
        // run, but CreatePattern is still called.
        layerContainer = new GameObject[noOfLayers];
        for (int l = 0; l < noOfLayers; l++)
        {
            // A new pair of grids is made for each layer, so each CreateNewLevel call gets its own
            // arrays. The dimensions are rows then columns, matching the [r, c] indexing in
            // ResetLayers. For example, 3 layers in stage 0 give three separate 4 by 8 grids.
            tileGameObject = new GameObject[rows, columns];
            openTile = new bool[rows, columns];

            // Layers are passed in order from 0 upward. Each call gets the same layerContainer
            // array and the current index l, along with this layer's new grids and both prefabs.
            GanarateLevel.instance.CreateNewLevel(layerContainer, tileGameObject, openTile, tilePrefab, layer, levelNum, l,stageNo);
        }
        // Called once, only after every layer has gone through CreateNewLevel. It receives the
        // layer count, level and stage that the level was built with.
        LevelConstructor.instance.CreatePattern(noOfLayers, levelNum,stageNo);
    }
}
