/*
 * Builds a grid of achievement toggles for the current stage and reveals them as levels are
 * completed. Start sizes the grid and fills each cell with the stage sprite and a tint overlay. It
 * then centres the grid and switches off the first achivmentPopCount toggles. Unlock raises that
 * saved count once per level and repeats the same pass.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchivemnetGridIngame : MonoBehaviour {

	public static AchivemnetGridIngame instance ;


	private GridLayoutGroup grid;
	private Vector2 cell_size;
	private Vector2 cell_spacing;
	/// <summary>
	/// No of Object togle need to generate
	/// </summary>
	public int numberOfObj  ;
	/// <summary>
	/// No Of Column Need to have in single row
	/// </summary>
	public int columnCount ;

	/// <summary>
	/// Object will be generate
	/// </summary>
	public GameObject cellPrefab;

	public Sprite tint;

	/// <summary>
	/// Added images to Instiate cloned Object
	/// </summary>
	public Sprite[] gridSprites;


	public GameObject[] cellGo;

	public RectTransform rt;
		void Awake ()
		{
				instance = this;

		}

	// Use this for initialization
	void Start () {
	
		//---------------------Assign Values
		AssignValues (DataManager.instance.currentStageNo);

		//----------------
		 grid = gameObject.GetComponent<GridLayoutGroup> ();
		// Fix the size of the cells and spacing between them
		grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount ;
		grid.constraintCount = columnCount;
		grid.cellSize = cell_size;
		grid.spacing = cell_spacing;
		
		cellGo = new GameObject[numberOfObj];
		
		gridSprites =new Sprite[numberOfObj];
		
		for(int i = 0; i < numberOfObj; i++)
		{
			//Cell Object Created
			cellGo[i]= Instantiate(cellPrefab, this.transform.position, Quaternion.identity) as GameObject;
			
			//Parent set for clone Object
			cellGo[i].transform.SetParent (this.transform);
			
			//Assign Name 
			cellGo[i].name = "" + i;
			
			//Sprite Image Get Set 
			gridSprites[i] = Resources.Load<Sprite> ("Achievements/achievement_"+(DataManager.instance.currentStageNo+1)+"/achievement_" + (i+1));
				cellGo[i].transform.GetChild (0).GetComponent<Image> ().sprite = gridSprites [i];
						cellGo [i].transform.GetChild (0).GetChild (0).GetComponent<Image> ().sprite = tint;
	cellGo[i].transform.GetChild (0).GetComponent<RectTransform>().sizeDelta = cell_size;
			cellGo [i].transform.GetChild (0).GetChild (0).GetComponent<RectTransform> ().sizeDelta = cell_size;
			
			cellGo[i].GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			
			
		}
		// Resize the rect transform
		rt = GetComponent<RectTransform>();
		// Height uses integer division: 78 cells in 13 columns of 50 gives 650 by 300, and a count
		// that is not a multiple of columnCount drops the partial row.
		rt.sizeDelta = new Vector2(cell_size.x * columnCount, (cell_size.y) * (numberOfObj/columnCount));
			Vector2 parentSize = transform.parent.GetComponent<RectTransform>().sizeDelta;
			// Shifts the grid by half the size gap on each axis, with y negated; a 700 by 400
			// parent and a 650 by 300 grid give (25, -50).
			rt.anchoredPosition = new Vector2 (parentSize.x / 2 - rt.sizeDelta.x / 2, -(parentSize.y / 2 - rt.sizeDelta.y / 2));

		for (int i =0 ; i <cellGo.Length ; i++) {

				if (cellGo [i].GetComponent<Toggle> ().isOn && i < DataManager.instance.achivmentPopCount [DataManager.instance.currentStageNo]) {

						cellGo [i].GetComponent<Toggle> ().isOn = false;
				}
		
		}
		
			
			
	}
	void AssignValues (int secNo)
	{
		// Only stage 0 sets a layout. For other stages, cell size and spacing stay zero, and
		// columnCount and numberOfObj keep their component values.
		switch (secNo) {
			//---------------------First Section
			case 0:
			cell_size = new Vector2 (50, 50);
			cell_spacing = new Vector2 (0, 0);
			columnCount = 13;
					numberOfObj = 78;
					break;
			case 1:
					break;
			case 2:
					break;
			case 3:			
					break;
			case 4:
					break;
			case 5:
					break;
			case 6:
					break;
			case 7:
					break;
			case 8:
					break;
			case 9:
					break;
			case 10:
					break;
			case 11:
					break;
	}
	}

	public void Unlock()
	{

			// The taken flag counts each stage and level once, so a repeat call only reruns the
			// toggle pass.
			if (DataManager.instance.achivmentTaken [DataManager.instance.currentStageNo,DataManager.instance.currentLevelNo] == 0) {
					DataManager.instance.achivmentTaken [DataManager.instance.currentStageNo,DataManager.instance.currentLevelNo] = 1;
					if (DataManager.instance.currentLevelNo == 14)
				{
						// Other levels add cellGo.Length / 15, which is 5 for 78 cells. Level 14
						// sets the full count, covering the remainder.
						DataManager.instance.achivmentPopCount [DataManager.instance.currentStageNo] = numberOfObj;


				} else {
						DataManager.instance.achivmentPopCount [DataManager.instance.currentStageNo] += (cellGo.Length / 15);
				}
						DataManager.instance.Save ();
	
			
			}

			for (int i =0 ; i <cellGo.Length ; i++) {
											
					if (cellGo [i].GetComponent<Toggle> ().isOn && i < DataManager.instance.achivmentPopCount [DataManager.instance.currentStageNo]) {
					
							cellGo [i].GetComponent<Toggle> ().isOn = false;
						}

	}
	}

}
