/*
 * Decides each frame whether a tile can be picked, using the LevelManager grids for its own layer
 * and the two layers above. CheckForColliders enables the parent's BoxCollider2D when the tile is
 * at a row end or next to an inactive tile. It disables the collider when the same cell is active
 * one or two layers up, then records openTile and tints both sprites. Update drives the check, and
 * i, j and layerIndex must be set before Start caches the neighbour indices.
 */
using UnityEngine;

public class SetColliders : MonoBehaviour 
{
	/// <summary>
	/// Each tile's Awake overwrites this, so it holds the last tile to wake.
	/// </summary>
	public static SetColliders instance=null;
	public int i;
	public int j;
	public int layerIndex;
	public int prevJ;
	public int nextJ;
	public int prevI;
	public int nextI;
	public bool open;
	SpriteRenderer sr;
	
	void Awake()
	{
		instance=this;
	}

	void Start () 
	{
		sr=GetComponent<SpriteRenderer>();
		name=gameObject.name;
		// These are computed once. prevJ of -1, or nextJ equal to the column count, marks a row
		// end.
		prevJ=j-1;
		nextJ=j+1;
		prevI=i-1;
		nextI=i+1;

		// For level number -2 the parent collider starts disabled, and only CheckForColliders
		// enables it again.
		if(DataManager.instance.currentLevelNo==-2)
		{
			transform.parent.GetComponent<BoxCollider2D>().enabled=false;
		}
	}
	
	public void CheckForColliders()
	{
		// Gold tiles lose their collider first, but any of the side checks below can enable it
		// again.
		if(transform.name.Contains("Gold"))
		{
			transform.parent.GetComponent<BoxCollider2D>().enabled=false;
		}

		// Row ends open the tile. With 5 columns, j=0 gives prevJ=-1 and j=4 gives nextJ=5, and
		// both match here.
		if(prevJ==-1 || nextJ==LevelManager.instance.tileInfo[layerIndex].tiles.GetLength(1))
		{
			transform.parent.GetComponent<BoxCollider2D>().enabled=true;
			transform.parent.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
			open=true;
			LevelManager.instance.tileInfo[layerIndex].openTile[i,j]=true;
		}
		// An inactive left neighbour opens the tile but, unlike the other two side checks, leaves
		// the child 1 sprite unchanged.
		if(prevJ!=-1 && !LevelManager.instance.tileInfo[layerIndex].tiles[i,prevJ].activeSelf)
		{
			transform.parent.GetComponent<BoxCollider2D>().enabled=true;
			open=true;
			LevelManager.instance.tileInfo[layerIndex].openTile[i,j]=true;
		}
		if(nextJ!=LevelManager.instance.tileInfo[layerIndex].tiles.GetLength(1)
			&& !LevelManager.instance.tileInfo[layerIndex].tiles[i,nextJ].activeSelf )
		{
			transform.parent.GetComponent<BoxCollider2D>().enabled=true;
			transform.parent.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
			open=true;
			LevelManager.instance.tileInfo[layerIndex].openTile[i,j]=true;
		}
		// This runs after the side checks so that a covering tile overrides them, clearing open
		// and the collider. openTile is still set if a side is free, and nothing here ever resets
		// it to false.
		if(layerIndex+1<LevelManager.instance.noOfLayers
			&& LevelManager.instance.tileInfo[layerIndex+1].tiles[i,j].activeSelf)
		{
			transform.parent.GetComponent<BoxCollider2D>().enabled=false;
			open=false;
			if(prevJ==-1 || nextJ==LevelManager.instance.tileInfo[layerIndex].tiles.GetLength(1) 
				|| (prevJ!=-1 && !LevelManager.instance.tileInfo[layerIndex].tiles[i,prevJ].activeSelf) 
				|| (nextJ!=LevelManager.instance.tileInfo[layerIndex].tiles.GetLength(1) && !LevelManager.instance.tileInfo[layerIndex].tiles[i,nextJ].activeSelf))
			{
				LevelManager.instance.tileInfo[layerIndex].openTile[i,j]=true;
			}
		}

		// A tile two layers up blocks the same way, even when the layer directly above is empty at
		// this cell.
		if(layerIndex+2<LevelManager.instance.noOfLayers
			&& LevelManager.instance.tileInfo[layerIndex+2].tiles[i,j].activeSelf)
		{
			transform.parent.GetComponent<BoxCollider2D>().enabled=false;
			open=false;
			if(prevJ==-1 || nextJ==LevelManager.instance.tileInfo[layerIndex].tiles.GetLength(1)
				|| (prevJ!=-1 && !LevelManager.instance.tileInfo[layerIndex].tiles[i,prevJ].activeSelf) 
				|| (nextJ!=LevelManager.instance.tileInfo[layerIndex].tiles.GetLength(1) && !LevelManager.instance.tileInfo[layerIndex].tiles[i,nextJ].activeSelf))
			{
				LevelManager.instance.tileInfo[layerIndex].openTile[i,j]=true;
			}
		}
		// In row 0, an active right neighbour shifts the child 1 sprite left and shows it.
		if(nextJ<LevelManager.instance.tileInfo[layerIndex].tiles.GetLength(1) 
			&& LevelManager.instance.tileInfo[layerIndex].tiles[i,nextJ].activeSelf 
			&& prevI==-1)
		{
			transform.parent.transform.GetChild(1).transform.localPosition=new Vector3(-0.05f,0,0);
			transform.parent.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=true;
		}

		// Every row below row 0 gets the vertical shadow offset.
		if(prevI>-1 && LevelManager.instance.tileInfo[layerIndex].tiles[prevI,j].activeSelf)
		{
			// The offset is applied only when the same column in the previous row of this layer is
			// active.
			transform.parent.transform.GetChild(1).transform.localPosition=new Vector3(0,-0.05f,0);
		}

		// Column 0 hides the child 1 sprite, undoing any enable from the checks above.
		if(j==0)
		{
			transform.parent.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled=false;
		}

		// Closed tiles are dimmed to 0.7 colour and alpha only while highlighting is on and no
		// explosion runs. Otherwise both sprites go back to opaque white.
		if(GameManeger.instance.highlightOpenTiles && !GameManeger.instance.explodeRunning)
		{
			if(!open)
			{
				GetComponent<SpriteRenderer>().color=new Color(0.7f,0.7f,0.7f,0.7f);
				transform.parent.GetComponent<SpriteRenderer>().color=new Color(0.7f,0.7f,0.7f,0.7f);
			}
			else
			{
				GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
				transform.parent.GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
			}
		}
		else
		{
			GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
			transform.parent.GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
		}
	}

	void Update () 
	{
		// The full neighbour check runs every frame while the swap toggle and timerBool are both
		// on.
		if(GameManeger.instance.swapToggle.isOn && GameManeger.instance.timerBool)
		{
			CheckForColliders();	
		}
		else if(GameManeger.instance.swapRunning)
		{
			// During a swap the grids are not re-read, and the current collider state alone picks
			// the tint.
			if(transform.parent.GetComponent<BoxCollider2D>().enabled)
			{
				GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
				transform.parent.GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
			}
			else
			{
				GetComponent<SpriteRenderer>().color=new Color(0.7f,0.7f,0.7f,0.7f);
				transform.parent.GetComponent<SpriteRenderer>().color=new Color(0.7f,0.7f,0.7f,0.7f);
			}
		}
	}

	void SetImageAsPerCollider()
	{

	}

	void SetImage(int imgNum)
	{
		// sr is assigned in Start, so this must run after Start. imgNum indexes LevelConstructor's
		// tileImg array.
		sr.sprite=LevelConstructor.instance.tileImg[imgNum];
	}
}
