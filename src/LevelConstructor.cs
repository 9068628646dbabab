using UnityEngine;

public class LevelConstructor : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so reading it from another object's Awake may still find null.
	/// </summary>
	public static LevelConstructor instance;

	public Sprite[] ThematicBg;
	public Sprite[] ThematicBgSelected;
	public Sprite[] tileImg;
	public Sprite backgroundSprite;
	public int noOfTiles;
	public int currentArraySizeI;
	public int currentArraySizeJ;

	public int[][,] setSprite;

	void Awake()
	{
		// A later LevelConstructor overwrites this reference; only the last one to wake stays
		// reachable.
		instance = this;
	}

	/// <summary>
	/// Lays out one layer as PatternHelper reads it (0 no tile, 2 open, 3 covered): layer L holds
	/// every row and the columns L to columns-1-L, open at both ends of each row.
	/// </summary>
	public void CreateLayerStructure(int layerNo, GameObject[,] tileGameObject, int levelNum, int stageNo)
	{
		if (layerNo == 0) {
			setSprite = new int[LevelManager.instance.noOfLayers][,];
		}
		currentArraySizeI = tileGameObject.GetLength(0);
		currentArraySizeJ = tileGameObject.GetLength(1);
		int[,] layout = new int[currentArraySizeI, currentArraySizeJ];
		for (int i = 0; i < currentArraySizeI; i++) {
			for (int j = layerNo; j < currentArraySizeJ - layerNo; j++) {
				layout [i, j] = (j == layerNo || j == currentArraySizeJ - 1 - layerNo) ? 2 : 3;
			}
		}
		setSprite [layerNo] = layout;
		CreateLayer(layout, tileGameObject);
	}

	/// <summary>
	/// Loads the faces and the stage's background, then deals the whole board.
	/// </summary>
	public void CreatePattern(int noOfLayers, int levelNum, int stageNo)
	{
		LoadTilesFromResources(noOfTiles);
		LoadBackgroundFromResources(stageNo);
		PatternHelper.instance.CreateSolvablePattern(setSprite, LevelManager.instance.tileInfo, false);
	}

	private void CreateLayer(int[,] tileActive,GameObject[,] tileGameObject){
		int totalTiles=0;
		for(int i=0;i<tileActive.GetLength(0);i++){
			for(int j=0;j<tileActive.GetLength(1);j++){

				// Colliders are disabled for every slot, including active ones, so no tile accepts
				// clicks after this pass.
				tileGameObject [i, j].GetComponent<BoxCollider2D>().enabled=false;
				// A zero in the layout hides the slot; any other value shows it.
				if(tileActive [i, j]==0){
					tileGameObject [i, j].SetActive (false);
				}else{
					totalTiles++;
					tileGameObject [i, j].SetActive (true);
				}


			}
		}
	}



	private void LoadTilesFromResources(int noOfTiles){
		
		tileImg = null;
		tileImg = new Sprite[noOfTiles];
		for (int i = 0; i < noOfTiles; i++) {
			if (DataManager.instance.TraditionalTile) {
				// Sprite files are numbered from one, so index 0 loads "tile_1".
				tileImg [i] = Resources.Load<Sprite> ("traditionalTiles/tile_" + (i + 1));
			} else {
				tileImg [i] = Resources.Load<Sprite> ("thematicTiles/tile_" + (i + 1));
			}
		}
		if (!DataManager.instance.TraditionalTile) {
			// Eleven themed backgrounds are loaded, only when themed tiles are selected.
			ThematicBg=new Sprite[11];
			ThematicBgSelected=new Sprite[11];
			for (int i = 0; i < 11; i++) {
				ThematicBg[i] = Resources.Load<Sprite> ("ThemeTileBg/" + (i+1));
				ThematicBgSelected[i] = Resources.Load<Sprite> ("ThemeTileBgSelected/" + (i+1));
			}
		}


	}

	private void LoadBackgroundFromResources(int stageNo){
		backgroundSprite = null;

		// Resources.Load returns null when no sprite exists for this stage number.
		backgroundSprite= Resources.Load<Sprite>("Bg/Level_"+stageNo);

		SetBackgroundImage.instance.SetBackground (backgroundSprite);
	}
}
