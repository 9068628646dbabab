using UnityEngine;

/// <summary>
/// One layer of the board: its number, its tiles indexed [row, column], and which of them are open.
/// </summary>
[System.Serializable]
public class TileInfoContainer {

	public int layerNum;
	public GameObject[,] tiles;
	public bool[,] openTile;

	public TileInfoContainer(int layerNum,GameObject[,] tiles,bool[,] openTile)
	{
		this.layerNum=layerNum;
		this.tiles=tiles;
		this.openTile=openTile;
	}

}
