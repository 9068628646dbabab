/*
 * Builds achievement icons under this object. Sprites for the current stage are loaded from
 * Resources, and one dimmed prefab clone per sprite is parented here. Unlock later brightens the
 * icons up to the current level. Awake sets the static instance so other code can reach Unlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achiv : MonoBehaviour {
	public static Achiv instance;

	//Achivement Sprites

	public int noOfAchivment;
	
	private GameObject[] achivmentGrid ;
	public GameObject spriteObj;
	private Image[] achivImage;
	public  Sprite[] achivGridSprite;

			void Awake ()
		{
				instance = this;

		}

	void Start () {
		if (DataManager.instance.currentLevelNo == 14) {
				transform.parent.GetChild (1).GetComponent<Text> ().text = "Artifacts Found";
		}
	LoadAchimentImgFromResources(noOfAchivment);
		achivmentGrid = new GameObject[noOfAchivment];
		achivImage = new Image[noOfAchivment];

		for (int i = 0; i < noOfAchivment; i++) 
		{
			//Add Object Clone

			achivmentGrid[i]= Instantiate(spriteObj , Vector3.zero, Quaternion.identity) as GameObject;
			achivmentGrid[i].transform.SetParent(this.transform);
			
			//Image Sprite

			achivImage[i] = achivmentGrid[i].GetComponent<Image>();
				achivImage[i].sprite  = achivGridSprite [i];
			achivmentGrid[i].name = ""+i;
			achivImage[i].color = new Color (0, 0, 0, .5f);
			achivmentGrid[i].GetComponent<RectTransform>().localScale = new Vector3(1,1,1);


		}
	}


	/// <summary>
	/// Load  Achiment Image When  from resourse on startime
	/// </summary>
	/// <param name="noOfImages">No of images</param>
	private void LoadAchimentImgFromResources(int noOfImages)
		{
				achivGridSprite = null;
				achivGridSprite = new Sprite[noOfImages];
				
				for (int i = 0; i < noOfImages; i++) {
						// Folder and file numbers are one-based: stage 0 reads the "achievement_1"
						// folder, and its first image is "achievement_1".
						achivGridSprite [i] = Resources.Load<Sprite> ("Achievements/achievement_"+(DataManager.instance.currentStageNo+1)+"/achievement_" + (i+1));
				}
		}

		public void Unlock()
		{
				for (int i = 0; i < noOfAchivment; i++)
				{
						// Lights icons 0 through currentLevelNo, so at level 2 three icons turn
						// fully white.
						if (i < DataManager.instance.currentLevelNo + 1)
						{

								achivImage[i].color = new Color (1, 1, 1, 1);
						}
				}
		}
}
