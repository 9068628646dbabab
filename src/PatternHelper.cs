/*
 * Fills a stack of tile layers with values so that tiles come in pairs, then dresses the tiles and
 * reveals them. CreateSolvablePattern walks the layers from the highest index down. On each layer
 * it keeps collecting the open cells (value 2), puts a value on a random one and puts the same
 * value on a partner cell, on the layer below when it can and otherwise on the same layer. Each
 * placement turns closed neighbours (3) into open cells and is recorded in layerCheck. That record
 * then picks the golden tiles, checks the pairs and drives the ActiveAnimation coroutine that
 * shows the pairs one by one. click and ShowArray replay layerCheck onto the sampleLayout grids
 * built in Start and print them into UI Text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class PatternHelper : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recently awoken instance, giving other scripts one shared access
	/// point.
	/// </summary>
	public static PatternHelper instance;
	
	public Text[] array;
	/// <summary>
	/// Text fields that ShowArray writes into, one per layer of sampleLayout, so this needs at
	/// least three entries.
	/// </summary>
	public Text[] resultingArr;
	public bool[] hasOpenTile;
	public bool[] hasOpenTileExclude;
	public List<GameObject> tp;
	public List<GameObject> tpse;
	public List<GameObject> tpClSe;
	public List<string> op;
	public List<string> op2;
	public List<string> op2cl;
	/// <summary>
	/// Open cells (value 2) of the layer being filled. SearchOpenTilesInArray only appends, so this
	/// list is cleared before each rescan.
	/// </summary>
	public List<ReferanceContainer> arrValue = new List<ReferanceContainer>();
	/// <summary>
	/// Partner candidates on the layer below, kept out of the first pick's row and column. Cleared
	/// after every placement step.
	/// </summary>
	public List<ReferanceContainer> arrValueExclude = new List<ReferanceContainer>();
	/// <summary>
	/// Closed cells (value 3) of the layer below, used by the coin-flip branch for levels above 2.
	/// </summary>
	public List<ReferanceContainer> arrValueExcludeClosed = new List<ReferanceContainer>();
	/// <summary>
	/// Open cells on the current layer outside the first pick's row and column, used for a
	/// same-layer partner.
	/// </summary>
	public List<ReferanceContainer> arrValueExcludeSameLayer = new List<ReferanceContainer>();
	/// <summary>
	/// Every placement in the order it happened, with its layer, row, column and value. A first
	/// pick and its partner sit next to each other.
	/// </summary>
	public List<ActiveCardInformationContainer> layerCheck = new List<ActiveCardInformationContainer>();
	/// <summary>
	/// Built from layerCheck after generation. Entry k of this list and entry k of
	/// pairSecondElement form one pair.
	/// </summary>
	public List<ActiveCardInformationContainer> pairFirstElement = new List<ActiveCardInformationContainer>();
	public List<ActiveCardInformationContainer> pairSecondElement = new List<ActiveCardInformationContainer>();
	/// <summary>
	/// Tile objects of the first and second member of each pair. ActiveAnimation reveals the
	/// entries at the same index together.
	/// </summary>
	public List<GameObject> element = new List<GameObject>();
	public List<GameObject> mathchedGameobject = new List<GameObject>();

	string gridText;
	string cn2;
	/// <summary>
	/// Three 4 by 8 test grids for click and ShowArray, filled in Start.
	/// </summary>
	int[][,] sampleLayout = new int[3][,];

	/// <summary>
	/// Backgrounds for the traditional style: goldenTile for the final golden pairs, tile for all
	/// the others.
	/// </summary>
	public Sprite goldenTile, tile;

	/// <summary>
	/// Cells picked during generation. randValue holds each step's first pick, and the partner
	/// searches exclude its row and column.
	/// </summary>
	ReferanceContainer randValue, randValue2, randValue3, randValue4, randValue5, randValue6;

	ReferanceContainer randValueExclude;

	/// <summary>
	/// Seconds ActiveAnimation waits after revealing each pair.
	/// </summary>
	public float animDelay;

	/// <summary>
	/// Last value handed out by Next. It is reset to 3 at the start of each generation, so the
	/// first value is 4.
	/// </summary>
	int nextValue;

	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {

		// Cells holding 2 can take a value, cells holding 3 open when a row neighbour is filled,
		// and 0 is never touched. Layer 0 rows are open at both ends, layer 1 rows are one cell
		// narrower on each side, and layer 2 has two open cells per row.
		sampleLayout[0]= new int[,] { {2,3,3,3,3,3,3,2},{2,3,3,3,3,3,3,2},{2,3,3,3,3,3,3,2},{2,3,3,3,3,3,3,2} };
		sampleLayout[1] = new int[,] { {0,2,3,3,3,3,2,0},{0,2,3,3,3,3,2,0},{0,2,3,3,3,3,2,0},{0,2,3,3,3,3,2,0} };

		sampleLayout[2] = new int[,]{ { 0, 0, 2, 0, 0, 2, 0, 0 }, { 0, 0, 2, 0, 0, 2, 0, 0 }, { 0, 0, 2, 0, 0, 2, 0, 0 }, { 0, 0, 2, 0, 0, 2, 0, 0 } };
	}

	/// <summary>
	/// Applies the oldest recorded placement to sampleLayout and prints the grids, so generation can
	/// be stepped through one tile at a time.
	/// </summary>
	public void click () {
		// Each call replays the oldest entry of layerCheck and removes it, so repeated clicks step
		// through the placements in order.
		if (layerCheck.Count > 0) {
			AssignValueCheck(layerCheck[0].layerNum, layerCheck[0].i, layerCheck[0].j, sampleLayout, layerCheck[0].val);
			layerCheck.Remove (layerCheck [0]);
		}
		ShowArray (sampleLayout, resultingArr);
	}
	
	void Update () {
		
	}


	 /// <summary>
	 /// arr is rewritten in place, so it must hold fresh 2/3 codes. tileInfo[layer].tiles must
	 /// match arr[layer] cell for cell. shuffle marks a reshuffle of an existing board rather than
	 /// a new one.
	 /// </summary>
	 public void CreateSolvablePattern(int[][,] arr, List<TileInfoContainer> tileInfo, bool shuffle)
	{
		// Values restart at 4. The record of the previous run is dropped because layerCheck and
		// the pair lists are only appended to below.
		nextValue=3;
		layerCheck.Clear ();
		element.Clear();
		mathchedGameobject.Clear();
		pairFirstElement.Clear ();
		pairSecondElement.Clear ();
		// Together with the reset after the layer loop, this leaves shuffle false for level 0,
		// whatever the caller passed.
		if(DataManager.instance.currentLevelNo ==0)
		{
			shuffle = true;
		}
		int noOfCardsInEachLayer = 0;

		int numOfIter = 0;
		int numOfIter2 = 0;

		// Highest layer first. Partners written onto the layer below are no longer 2 when that
		// layer's turn comes, so its open-cell scan skips them.
		for (int layer = (arr.Length- 1); layer >= 0; layer--)
		{
			SearchOpenTilesInArray(arr[layer]);
			if (arrValue.Count % 2 == 0)
			{
				noOfCardsInEachLayer = arrValue.Count / 2;
				numOfIter = noOfCardsInEachLayer;

			}
			else
			{
				noOfCardsInEachLayer = 4;
				numOfIter = noOfCardsInEachLayer;
			}

			if (arrValue.Count % 2 == 0)
			{
				noOfCardsInEachLayer = arrValue.Count / 2;
				numOfIter2 = noOfCardsInEachLayer;

			}
			else
			{
				noOfCardsInEachLayer = 4;
				numOfIter2 = noOfCardsInEachLayer;
			}

			// Each pass places one value plus, where a cell is found, a partner with the same
			// value. The layer is done when a rescan finds no cell equal to 2.
			while (arrValue.Count > 0)
            {

				// Both cells placed in this pass share val, which is what makes them a pair.
				int val = Next();
				if(arrValue.Count>0)
				{
					randValue = GetRandomValue(arrValue);
					AssignValue(randValue, arr[layer], tileInfo[layer].tiles,val);
					// The first argument is the entry's position in layerCheck.
					layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer, randValue.i, randValue.j, val));

					arrValue.Remove (randValue);
				}

				// Layers above 0 try to put the partner on the layer below. Layer 0 has no layer
				// below and uses the same-layer search.
				if(layer>0)
				{
					numOfIter--;

					if (layer > 0)
					{
						// This branch runs only for levels above 2 and only for a new board, on a
						// coin flip (Range(0, 2) returns 0 or 1). The partner then goes onto a
						// closed cell anywhere on the layer below.
						if (DataManager.instance.currentLevelNo > 2 && !shuffle && UnityEngine.Random.Range(0, 2) == 1)//Game Logic For Exclude
						{
							SearchClosedTilesInArrayExclude(arr[layer - 1], randValue.i, randValue.j, arrValueExcludeClosed);

							print("a");

							// With no closed cell below, the partner comes from this layer:
							// outside the first pick's row and column when possible, otherwise any
							// remaining open cell.
							if (arrValueExcludeClosed.Count > 0)
							{

								randValueExclude = GetRandomValue(arrValueExcludeClosed);
								AssignClosedValueExclude(randValue, randValueExclude, arr[layer - 1], tileInfo[layer - 1].tiles, val);
								layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer - 1, randValueExclude.i, randValueExclude.j, val));
							}
							else
							{
								// Skipped when the first pick took the layer's last open cell. The
								// entry then stays without a partner in layerCheck.
								if(arrValue.Count>0)
								{
									SearchOpenTilesInArrayExclude(arr[layer], randValue.i, randValue.j, arrValueExcludeSameLayer);
									if(arrValueExcludeSameLayer.Count>0)
									{
										randValue3 = GetRandomValue(arrValueExcludeSameLayer);

										AssignValueExclude(randValue, randValue3, arr[layer], tileInfo[layer].tiles, val);
										arrValue.Remove(randValue3);
										layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer, randValue3.i, randValue3.j, val));
									}else
									{
										randValue3 = GetRandomValue(arrValue);
										AssignValue(randValue3,arr[layer],tileInfo[layer].tiles, val);
										arrValue.Remove(randValue3);
										layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer, randValue3.i, randValue3.j, val));
									}
								}
								
							}


						}else
						{

							// For negative level numbers such as -4 this search is skipped.
							// arrValueExclude then stays empty and the partner comes from the same
							// layer.
							if (DataManager.instance.currentLevelNo > -1)
							{
								SearchOpenTilesInArrayExclude(arr[layer - 1], randValue.i, randValue.j, arrValueExclude);

							}

							// The partner below keeps out of the first pick's row and column, even
							// though the two cells lie on different layers.
							if (arrValueExclude.Count > 0)
							{

								randValueExclude = GetRandomValue(arrValueExclude);
								print("b");
								AssignValueExclude(randValue, randValueExclude, arr[layer - 1], tileInfo[layer - 1].tiles, val);
								layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer - 1, randValueExclude.i, randValueExclude.j, val));
							}
							else
							{
								if(arrValue.Count>0)
								{
									SearchOpenTilesInArrayExclude(arr[layer], randValue.i, randValue.j, arrValueExcludeSameLayer);
									if(arrValueExcludeSameLayer.Count>0)
									{
										randValue3 = GetRandomValue(arrValueExcludeSameLayer);

										AssignValueExclude(randValue, randValue3, arr[layer], tileInfo[layer].tiles, val);
										arrValue.Remove(randValue3);
										layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer, randValue3.i, randValue3.j, val));
									}else
									{
										randValue3 = GetRandomValue(arrValue);
										AssignValue(randValue3,arr[layer],tileInfo[layer].tiles, val);
										arrValue.Remove(randValue3);
										layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer, randValue3.i, randValue3.j, val));
									}
								}
								
							}
						}

					}
					else {
						if(arrValue.Count>0)
						{
							SearchOpenTilesInArrayExclude(arr[layer], randValue.i, randValue.j, arrValueExcludeSameLayer);
							if(arrValueExcludeSameLayer.Count>0)
							{
								randValue2 = GetRandomValue(arrValueExcludeSameLayer);

								AssignValueExclude(randValue, randValue2, arr[layer], tileInfo[layer].tiles, val);
								arrValue.Remove(randValue2);
								layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer, randValue2.i, randValue2.j, val));
							}else
							{
								randValue2 = GetRandomValue(arrValue);
								AssignValue(randValue2,arr[layer],tileInfo[layer].tiles, val);
								arrValue.Remove(randValue2);
								layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer, randValue2.i, randValue2.j, val));
							}
						}
						
					}
				}else
				{
					// Layer 0: the partner comes from this layer, outside the first pick's row and
					// column when such a cell exists.
					numOfIter2--;
					if(arrValue.Count>0)
					{
						SearchOpenTilesInArrayExclude(arr[layer], randValue.i, randValue.j, arrValueExcludeSameLayer);
						if(arrValueExcludeSameLayer.Count>0)
						{
							randValue4 = GetRandomValue(arrValueExcludeSameLayer);

							AssignValueExclude(randValue, randValue4, arr[layer], tileInfo[layer].tiles, val);
							arrValue.Remove(randValue4);
							layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer, randValue4.i, randValue4.j, val));
						}else
						{
							randValue4 = GetRandomValue(arrValue);
							AssignValue(randValue4,arr[layer],tileInfo[layer].tiles, val);
							arrValue.Remove(randValue4);
							layerCheck.Add(new ActiveCardInformationContainer(layerCheck.Count, layer, randValue4.i, randValue4.j, val));									}
						
					}
					
				}
				// Filled cells and newly opened neighbours have changed the grid, so all candidate
				// lists are dropped and the open cells are found again. Example: in row {2,3,3,2},
				// filling column 3 turns column 2 into 2, so the next scan sees columns 0 and 2.
				arrValueExcludeSameLayer.Clear();
				arrValueExclude.Clear();
				arrValueExcludeClosed.Clear();
				arrValue.Clear();
				
				SearchOpenTilesInArray(arr[layer]);
			}
			arrValue.Clear();
		}

		if (DataManager.instance.currentLevelNo == 0) {
			shuffle = false;
		}
		// Walks the record newest first, and the last 2 × noOfGoldenTilePair entries get the
		// golden look. With 20 entries and 2 golden pairs the test is p > 20 - 5 = 15, so entries
		// 16 to 19 are golden.
		for(int p= layerCheck.Count-1;p>=0;p--)
		{
			// Flower and season images are renamed before any background is chosen, so
			// CheckTileNameAndAssignColor sees the shared names.
			AssignFlowersAndSeasons(tileInfo[layerCheck[p].layerNum].tiles[layerCheck[p].i,layerCheck[p].j].transform.GetChild(0).gameObject);
			if(p > (layerCheck.Count - (LevelManager.instance.noOfGoldenTilePair*2+1)))
			{

				if (DataManager.instance.TraditionalTile)
				{
					tileInfo[layerCheck[p].layerNum].tiles[layerCheck[p].i, layerCheck[p].j].transform.GetComponent<SpriteRenderer>().sprite = goldenTile;
				}
				else
				{
					tileInfo[layerCheck[p].layerNum].tiles[layerCheck[p].i, layerCheck[p].j].transform.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[10];
				}
				// Golden tiles get "Gold" appended to the child's name.
				// CheckTileNameAndAssignColor is not called for them.
				tileInfo[layerCheck[p].layerNum].tiles[layerCheck[p].i,layerCheck[p].j].transform.GetChild(0).name = tileInfo[layerCheck[p].layerNum].tiles[layerCheck[p].i,layerCheck[p].j].transform.GetChild(0).name + "Gold"; 
			}else
			{
				if (DataManager.instance.TraditionalTile)
				{
					tileInfo[layerCheck[p].layerNum].tiles[layerCheck[p].i, layerCheck[p].j].transform.GetComponent<SpriteRenderer>().sprite = tile;
				}
				else
				{
					// Thematic style: the background follows the image group read from the child's
					// name.
					CheckTileNameAndAssignColor(tileInfo[layerCheck[p].layerNum].tiles[layerCheck[p].i, layerCheck[p].j].transform.GetChild(0).gameObject);
				}
			}
		}

		// Level -4 overwrites fixed cells: row 0, columns 0, 2, 4 and 6 get images 34 to 37, and
		// row 2, columns 1, 3, 5 and 7 get 38 to 41. These then become flowers and seasons. The
		// writes repeat for each active cell in those rows, and they replace any Gold name given
		// above.
		if(DataManager.instance.currentLevelNo == -4)
		{
			for(int p=0;p<tileInfo.Count;p++)
			{
				
				for(int q = 0;q<tileInfo[p].tiles.GetLength(0);q++)
				{
					for(int r =0; r<tileInfo[p].tiles.GetLength(1);r++)
					{
						if(tileInfo[p].tiles[q,r].activeSelf)
						{
							if(q==0)
							{

								tileInfo[p].tiles[q,0].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[34];
								tileInfo[p].tiles[q,0].transform.GetChild(0).name = "Tile:34";
								AssignFlowersAndSeasons(tileInfo[p].tiles[q,0].transform.GetChild(0).gameObject);

								if (!DataManager.instance.TraditionalTile)
								{
									CheckTileNameAndAssignColor(tileInfo[p].tiles[q, 0].transform.GetChild(0).gameObject);
								}
								tileInfo[p].tiles[q,2].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[35];
								tileInfo[p].tiles[q,2].transform.GetChild(0).name = "Tile:35";
								AssignFlowersAndSeasons(tileInfo[p].tiles[q,2].transform.GetChild(0).gameObject);

								if (!DataManager.instance.TraditionalTile)
								{
									CheckTileNameAndAssignColor(tileInfo[p].tiles[q, 2].transform.GetChild(0).gameObject);
								}
								tileInfo[p].tiles[q,4].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[36];
								tileInfo[p].tiles[q,4].transform.GetChild(0).name = "Tile:36";
								AssignFlowersAndSeasons(tileInfo[p].tiles[q,4].transform.GetChild(0).gameObject);

								if (!DataManager.instance.TraditionalTile)
								{
									CheckTileNameAndAssignColor(tileInfo[p].tiles[q, 4].transform.GetChild(0).gameObject);
								}
								tileInfo[p].tiles[q,6].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[37];
								tileInfo[p].tiles[q,6].transform.GetChild(0).name = "Tile:37";
								AssignFlowersAndSeasons(tileInfo[p].tiles[q,6].transform.GetChild(0).gameObject);

								if (!DataManager.instance.TraditionalTile)
								{
									CheckTileNameAndAssignColor(tileInfo[p].tiles[q, 6].transform.GetChild(0).gameObject);
								}
							}else if(q==2)
							{
								tileInfo[p].tiles[q,1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[38];
								tileInfo[p].tiles[q,1].transform.GetChild(0).name = "Tile:38";
								AssignFlowersAndSeasons(tileInfo[p].tiles[q,1].transform.GetChild(0).gameObject);

								if (!DataManager.instance.TraditionalTile)
								{
									CheckTileNameAndAssignColor(tileInfo[p].tiles[q, 1].transform.GetChild(0).gameObject);
								}
								tileInfo[p].tiles[q,3].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[39];
								tileInfo[p].tiles[q,3].transform.GetChild(0).name = "Tile:39";
								AssignFlowersAndSeasons(tileInfo[p].tiles[q,3].transform.GetChild(0).gameObject);

								if (!DataManager.instance.TraditionalTile)
								{
									CheckTileNameAndAssignColor(tileInfo[p].tiles[q, 3].transform.GetChild(0).gameObject);
								}
								tileInfo[p].tiles[q,5].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[40];
								tileInfo[p].tiles[q,5].transform.GetChild(0).name = "Tile:40";
								AssignFlowersAndSeasons(tileInfo[p].tiles[q,5].transform.GetChild(0).gameObject);

								if (!DataManager.instance.TraditionalTile)
								{
									CheckTileNameAndAssignColor(tileInfo[p].tiles[q, 5].transform.GetChild(0).gameObject);
								}
								tileInfo[p].tiles[q,7].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[41];
								tileInfo[p].tiles[q,7].transform.GetChild(0).name = "Tile:41";

								AssignFlowersAndSeasons(tileInfo[p].tiles[q,7].transform.GetChild(0).gameObject);

								if (!DataManager.instance.TraditionalTile)
								{
									CheckTileNameAndAssignColor(tileInfo[p].tiles[q, 7].transform.GetChild(0).gameObject);
								}

							}

						}

					}

				}

			}
		}



		// Walking backwards, even indices go to the first list and odd indices to the second, so
		// the two lists line up index by index as pairs. An odd last entry, left without a partner,
		// goes to neither list, so both lists keep one length and its tile is not shown again.
		for(int p= layerCheck.Count-1-layerCheck.Count%2;p>=0;p--)
		{
			if(p%2==0)
			{
				pairFirstElement.Add(layerCheck[p]);
			}else
			{
				pairSecondElement.Add(layerCheck[p]);
			}
		}

		// For a new board, any pair whose two values differ reloads the whole scene, which starts
		// generation over. A reshuffle keeps its board.
		for(int p=0;p<pairFirstElement.Count;p++)
		{
			if(pairFirstElement[p].val != pairSecondElement[p].val)
			{
				if (!shuffle)
				{
					print("Reload");
					Application.LoadLevel(Application.loadedLevel);
					break;
				}
			}
		}
		// Unity's object test skips entries whose tile object is missing or destroyed.
		for(int p=0;p<pairFirstElement.Count;p++)
		{
			if(tileInfo[pairFirstElement[p].layerNum].tiles[pairFirstElement[p].i,pairFirstElement[p].j])
			{
				element.Add(tileInfo[pairFirstElement[p].layerNum].tiles[pairFirstElement[p].i,pairFirstElement[p].j]);
			}
			if(tileInfo[pairSecondElement[p].layerNum].tiles[pairSecondElement[p].i,pairSecondElement[p].j])
			{
				mathchedGameobject.Add(tileInfo[pairSecondElement[p].layerNum].tiles[pairSecondElement[p].i,pairSecondElement[p].j]);
			}

		}




		//All the tile hidden is called here
		if(!shuffle)
		{
			// New board: every active tile is deactivated, and ActiveAnimation switches the pairs
			// back on one by one.
			for(int p =0;p<tileInfo.Count; p++)
			{
				for(int q =0; q<tileInfo[p].tiles.GetLength(0); q++)
				{
					for(int r=0; r<tileInfo[p].tiles.GetLength(1); r++)
					{
						if(tileInfo[p].tiles[q,r].activeSelf)
						{
							tileInfo[p].tiles[q,r].SetActive(false);
						}
					}
				}
			}

			// Started by name, so the StopCoroutine("ActiveAnimation") at its end can find it.
			StartCoroutine("ActiveAnimation", shuffle);

		}
		else{
			//Only those tiles which is required is called here
			for(int p=0; p<tileInfo.Count;p++)
			{
				for(int q =0; q<tileInfo[p].tiles.GetLength(0); q++)
				{
					for(int r=0; r<tileInfo[p].tiles.GetLength(1); r++)
					{
						if(tileInfo[p].tiles[q,r].activeSelf)
						{

							// Reshuffle: tiles stay active, but their image, background, second
							// child and collider are switched off.
							tileInfo[p].tiles[q,r].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
							tileInfo[p].tiles[q,r].transform.GetChild(1).gameObject.SetActive(false);
							tileInfo[p].tiles[q,r].GetComponent<SpriteRenderer>().enabled = false;
							tileInfo[p].tiles[q,r].GetComponent<BoxCollider2D>().enabled = false;
						}
					}
				}
			}

			StartCoroutine("ActiveAnimation", shuffle);

		}
	
	}

	/// <summary>
	/// Collapses image names 34 to 37 into "Tile:Flower" and 38 to 41 into "Tile:Season", so the
	/// four flower images share one name and the four season images another. Any other name is left
	/// unchanged.
	/// </summary>
	void AssignFlowersAndSeasons(GameObject tile)
    {
		if(tile.name == "Tile:34" || tile.name == "Tile:35" || tile.name == "Tile:36" || tile.name == "Tile:37")
        {
			tile.name ="Tile:Flower";
		}
		else if(tile.name == "Tile:38" || tile.name == "Tile:39" || tile.name == "Tile:40" || tile.name == "Tile:41")
        {
			tile.name ="Tile:Season";
		}
	}


	/// <summary>
	/// Chooses the parent's background from ThematicBg by the child's name. Images 0 to 33 fall
	/// into eight groups using indices 0 to 7; flowers use 8 and seasons 9. For example, "Tile:10"
	/// gives ThematicBg[2]. A name that matches none of these leaves the background unchanged.
	/// </summary>
	void CheckTileNameAndAssignColor(GameObject tile)
    {
        if (tile.name == "Tile:0" || tile.name == "Tile:1" || tile.name =="Tile:2" || tile.name =="Tile:3" || tile.name =="Tile:4")
		{

			tile.transform.parent.GetComponent<SpriteRenderer> ().sprite = LevelConstructor.instance.ThematicBg [0];
		}
		else if (tile.name == ("Tile:5") || tile.name == ("Tile:6") || tile.name == ("Tile:7") || tile.name == ("Tile:8"))
		{

			tile.transform.parent.GetComponent<SpriteRenderer> ().sprite = LevelConstructor.instance.ThematicBg [1];
		}
		else if (tile.name == ("Tile:9") || tile.name == ("Tile:10") || tile.name == ("Tile:11") || tile.name == ("Tile:12") || tile.name == ("Tile:13"))
		{

			tile.transform.parent.GetComponent<SpriteRenderer> ().sprite = LevelConstructor.instance.ThematicBg [2];
		}
		else if (tile.name == ("Tile:14") || tile.name == ("Tile:15") || tile.name == ("Tile:16") || tile.name == ("Tile:17"))
		{

			tile.transform.parent.GetComponent<SpriteRenderer> ().sprite = LevelConstructor.instance.ThematicBg [3];
		}
		else if (tile.name == ("Tile:18") || tile.name == ("Tile:19") || tile.name == ("Tile:20") || tile.name == ("Tile:21") || tile.name == ("Tile:22"))
		{

			tile.transform.parent.GetComponent<SpriteRenderer> ().sprite = LevelConstructor.instance.ThematicBg [4];
		}
		else if (tile.name == ("Tile:23") || tile.name == ("Tile:24") || tile.name == ("Tile:25") || tile.name == ("Tile:26"))
		{

			tile.transform.parent.GetComponent<SpriteRenderer> ().sprite = LevelConstructor.instance.ThematicBg [5];
		}
		else if (tile.name == ("Tile:27")  || tile.name == ("Tile:28") ||tile.name ==("Tile:29") || tile.name == ("Tile:30"))
		{

			tile.transform.parent.GetComponent<SpriteRenderer> ().sprite = LevelConstructor.instance.ThematicBg [6];
		}
		else if (tile.name == ("Tile:31") || tile.name == ("Tile:32") || tile.name == ("Tile:33"))
		{

			tile.transform.parent.GetComponent<SpriteRenderer> ().sprite = LevelConstructor.instance.ThematicBg [7];
		}

		else if (tile.name == ("Tile:Flower") )
		{

			tile.transform.parent.GetComponent<SpriteRenderer> ().sprite = LevelConstructor.instance.ThematicBg [8];
        }
        else if(tile.name == ("Tile:Season"))
        {
            tile.transform.parent.GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.ThematicBg[9];
        }
    }

	/// <summary>
	/// Reveals element[p] and mathchedGameobject[p] together, then waits animDelay before the next
	/// pair. mathchedGameobject must be at least as long as element.
	/// </summary>
	IEnumerator ActiveAnimation(bool shuffle){
		
		if(!shuffle){
			for(int p =0; p<element.Count;p++)
			{
				element[p].SetActive(true);
				mathchedGameobject[p].SetActive(true);
				yield return new WaitForSeconds(animDelay);
				// After each wait the shuffle sound plays, if sound is on.
				if(GameManeger.instance.sound.isOn){
					GameManeger.instance.PowerUpAS.clip = GameManeger.instance.shuffleSound;
					GameManeger.instance.PowerUpAS.Play();
				}
				
			}
		}else{

			for(int p =0; p<element.Count;p++)
			{
				element[p].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				element[p].GetComponent<SpriteRenderer>().enabled = true;
				element[p].transform.GetChild(1).gameObject.SetActive(true);
				
				mathchedGameobject[p].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				mathchedGameobject[p].GetComponent<SpriteRenderer>().enabled = true;
				mathchedGameobject[p].transform.GetChild(1).gameObject.SetActive(true);
				
				
				yield return new WaitForSeconds(animDelay);
				if(GameManeger.instance.sound.isOn){
					GameManeger.instance.PowerUpAS.clip = GameManeger.instance.shuffleSound;
					GameManeger.instance.PowerUpAS.Play();
				}
				
			}
		}
		
		
		// New board on level 0: the story plays once per stage, recorded in storyShown, and the
		// timer is held while it runs. Every other case starts the timer and hides the overlay.
		if(DataManager.instance.currentLevelNo==0 && !shuffle){
			if(!DataManager.instance.storyShown[DataManager.instance.currentStageNo,0])
			{
                DataManager.instance.storyShown[DataManager.instance.currentStageNo, 0] = true;

                GameManeger.instance.timerBool = false;
				GameManeger.instance.storyAnim.runtimeAnimatorController = GameManeger.instance.storyAnimUp;
				GameManeger.instance.storyTransAnim.runtimeAnimatorController = GameManeger.instance.storyTransFadeIn;
                GameManeger.instance.storyTransGO.GetComponent<Image>().enabled = true;
                GameManeger.instance.skip.SetActive(true);

                AutoType.instance.Type();
            }
			else{
				GameManeger.instance.timerBool = true;
				GameManeger.instance.storyTransGO.GetComponent<Image>().enabled = false;
			}
		}else{
			GameManeger.instance.timerBool = true;
			GameManeger.instance.storyTransGO.GetComponent<Image>().enabled = false;
		}
		// Play is unlocked only after every pair is shown. SlowUpdate is scheduled at one and at
		// two seconds.
		GameManeger.instance.shuffleRunning=false;

		GameManeger.instance.pauseButton.interactable = true;

		GameManeger.instance.Invoke("SlowUpdate", 1f);
		GameManeger.instance.Invoke ("SlowUpdate", 2f);

		// Stops every coroutine started under this name on this object, the current one included.
		StopCoroutine("ActiveAnimation");
	}

	/// <summary>
	/// Hands out values in a cycle from 4 to tileImg.Length + 3, which keeps val - 4 inside
	/// tileImg. With 42 images, a call at nextValue 44 returns 45. The next call sees 45 &gt; 44,
	/// resets to 3 and returns 4.
	/// </summary>
	int Next()
	{
		if(nextValue > (LevelConstructor.instance.tileImg.Length +2))
		{
			nextValue =3;
		}
		nextValue++;
		return nextValue;
	}
	void Create()
	{
	}
	void Set()
	{
		
	}
	
	
	/// <summary>
	/// Appends every cell equal to 2 to arrValue without clearing it, so callers clear the list
	/// first.
	/// </summary>
	void SearchOpenTilesInArray(int[,] arr)
	{
		for(int p= 0;p<arr.GetLength(0) ;p++)
		{
			for (int j = 0; j <arr.GetLength(1); j++)
			{
				if(arr[p,j]==2)
				{
					arrValue.Add(new ReferanceContainer(p,j));
				}
			}
		}
	}
	
	bool CheckOpenTilesInArray(List<ReferanceContainer> arrayValue)
	{
		if(arrayValue.Count>0)
		{
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Appends the cells equal to 2 that share neither row tx nor column ty. With tx = 1 and ty =
	/// 3, all of row 1 and all of column 3 are skipped.
	/// </summary>
	void SearchOpenTilesInArrayExclude(int[,] arr, int tx, int ty, List<ReferanceContainer> arrValueExclude1)
	{
		
		for(int p= 0;p<arr.GetLength(0) ;p++)
		{
			for (int j = 0; j <arr.GetLength(1); j++)
			{
				
				if(p!=tx && j !=ty && arr[p,j]==2)
				{
					arrValueExclude1.Add(new ReferanceContainer(p,j));
				}
			}
		}
	}
	
	/// <summary>
	/// Appends every cell of arr that equals 3.
	/// </summary>
	void SearchClosedTilesInArrayExclude(int[,] arr, int tx, int ty, List<ReferanceContainer> arrValueExclude1)
	{
		
		for(int p= 0;p<arr.GetLength(0) ;p++)
		{
			for (int j = 0; j <arr.GetLength(1); j++)
			{
				if( arr[p,j]==3)
					
				{
					arrValueExclude1.Add(new ReferanceContainer(p,j));
				}
			}
		}
	}
	
	/// <summary>
	/// Builds one text per layer, with five spaces before each value and a newline after each row,
	/// and writes it to array[k]. array needs an entry for every layer.
	/// </summary>
	void ShowArray(int[][,] arr, Text[] array)
	{
		for (int k = 0; k < arr.Length; k++)
		{
			gridText = string.Empty;
			
			for (int i = 0; i < arr[k].GetLength(0); i++)
			{
				for (int j = 0; j < arr[k].GetLength(1); j++)
				{
					gridText = gridText + "     " + arr[k][i, j];
				}
				
				gridText = gridText + "\n";
			}
			array[k].text = gridText;
		}
	}
	
	/// <summary>
	/// Replays one layerCheck entry on a test grid. The value is written only if the cell is still
	/// 2, but the closed neighbours are opened either way.
	/// </summary>
	void AssignValueCheck(int layer, int row, int col,int[][,] arr,int val)
	{
		if(arr[layer][row,col] == 2)
		{
			arr[layer][row,col] = val;
		}
		
		if((col+1) < arr[layer].GetLength(1))
		{
			if(arr[layer][row,col+1] == 3)
			{
				arr[layer][row,col+1] = 2;
			}
		}
		// The left neighbour is opened only when col - 1 is above 0.
		if((col-1) >0)
		{
			if(arr[layer][row,col-1] == 3)
			{
				arr[layer][row,col-1] = 2;
			}
		}
	}
	
	/// <summary>
	/// Range with int bounds excludes the upper bound, so the index runs from 0 to Count - 1. An
	/// empty list makes cells[0] throw, so callers check Count first.
	/// </summary>
	ReferanceContainer GetRandomValue(List<ReferanceContainer> cells)
	{
		int index = UnityEngine.Random.Range(0,cells.Count);
		return cells[index];
	}
	
	/// <summary>
	/// Writes val to the cell rnd names, but only if its tile object is active and the cell is
	/// still 2. The child gets image val - 4 and the name "Tile:" plus that number, so val 4 gives
	/// tileImg[0] and "Tile:0".
	/// </summary>
	void AssignValue(ReferanceContainer rnd, int[,] arr,GameObject[,] tiles,int val)
	{
		for(int p=0; p< arr.GetLength(0); p++)
		{
			
			for (int j = 0; j < arr.GetLength(1); j++)
			{
				
				if(p== rnd.i &&j==rnd.j && tiles[p,j].activeSelf)
				{
					
					if(arr[p,j]==2)
					{
						arr[p,j] = val;

						tiles[p,j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[val-4];
						tiles[p,j].transform.GetChild(0).name = "Tile:"+(val-4);
						
						// Filling a cell opens its right neighbour when that neighbour is closed
						// and inside the grid.
						if((j+1) < arr.GetLength(1))
						{
							if(arr[p,j+1] == 3)
							{
								arr[p,j+1] = 2;
							}
						}
						if((j-1) >0)
						{
							if(arr[p,j-1] == 3)
							{
								arr[p,j-1] = 2;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Works like AssignValue on the cell rndExcl, except that nothing is written when that cell
	/// shares a row or column with rnd.
	/// </summary>
	void AssignValueExclude(ReferanceContainer rnd, ReferanceContainer rndExcl, int[,] arr,GameObject[,] tiles, int val)
	{
		for(int p=0; p< arr.GetLength(0); p++)
		{
			for (int j = 0; j < arr.GetLength(1); j++)
			{
				if(p  != rnd.i && j != rnd.j)
				{
					
					if(p== rndExcl.i &&j==rndExcl.j && tiles[p,j].activeSelf)
					{
						if(arr[p,j]==2)
						{
							arr[p,j] = val;
							
							tiles[p,j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[val-4];
							tiles[p,j].transform.GetChild(0).name = "Tile:"+(val-4);
							
							if((j+1) < arr.GetLength(1))
							{
								if(arr[p,j+1] == 3)
								{
									arr[p,j+1] = 2;
								}
							}
							if((j-1) >0)
							{
								if(arr[p,j-1] == 3)
								{
									arr[p,j-1] = 2;
								}
							}
						}
					}
				}
				
			}
		}
	}
	
	/// <summary>
	/// Fills a closed cell (3) instead of an open one, then opens its closed neighbours the same
	/// way AssignValue does.
	/// </summary>
	void AssignClosedValueExclude(ReferanceContainer rnd, ReferanceContainer rndExcl, int[,] arr,GameObject[,] tiles, int val)
	{
		for(int p=0; p< arr.GetLength(0); p++)
		{
			for (int j = 0; j < arr.GetLength(1); j++)
			{
				
				if(p== rndExcl.i &&j==rndExcl.j && tiles[p,j].activeSelf)
				{
					
					if(arr[p,j]==3)
					{
						arr[p,j] = val;
						
						tiles[p,j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = LevelConstructor.instance.tileImg[val-4];
						tiles[p,j].transform.GetChild(0).name = "Tile:"+(val-4);
						
						if((j+1) < arr.GetLength(1))
						{
							if(arr[p,j+1] == 3)
							{
								arr[p,j+1] = 2;
							}
						}
						if((j-1) >0)
						{
							if(arr[p,j-1] == 3)
							{
								arr[p,j-1] = 2;
							}
						}
					}
				}
			}
		}
	}



}
