/*
 * Builds one layer of a tile grid by cloning a layer container under this object and filling every
 * cell of the passed grid with a tile clone. Each tile is placed using LevelManager spacing
 * values, shifted per layer, and its sprites get sorting settings so rows and layers stack. The
 * layer's arrays are then added to LevelManager's tileInfo and passed to
 * LevelConstructor.CreateLayerStructure. The LevelManager, SetColliders and LevelConstructor
 * instances must be set before the call.
 */
using UnityEngine;
using UnityEngine.UI;

public class GanarateLevel : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it holds whichever instance woke last.
    /// </summary>
    public static GanarateLevel instance = null;
    
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The passed arrays are filled in place, and layerContainer needs an index layerNo.
    /// </summary>
    public void CreateNewLevel( GameObject[] layerContainer ,  GameObject[,] tileGameObject , bool[,] openTile , GameObject tilePrefab, GameObject layer ,int levelNum,int layerNo, int stageNo)
    {
        int order = 0;

        layerContainer[ layerNo ] = (GameObject)Instantiate( layer );
        layerContainer[ layerNo ].name = "Layer" + layerNo;
        layerContainer[ layerNo ].transform.parent = this.transform;
        //層状の配列を用意する
        for (int i = 0; i < tileGameObject.GetLength(0); i++) 
        {
            for (int j = 0; j < tileGameObject.GetLength(1); j++) 
            {
                // X grows with column j by tileWidth*fixedDiffX and y falls with row i. Each layer
                // adds fixedOffsetDiffX to x, subtracts fixedOffsetDiffY from y and sets z to
                // layerNo*0.1, so layer 2 sits at z 0.2.
                tileGameObject[ i , j ] = Instantiate(tilePrefab , new Vector3( LevelManager.instance.posX + LevelManager.instance.tileWidth * LevelManager.instance.fixedDiffX * j + LevelManager.instance.fixedOffsetDiffX * layerNo , LevelManager.instance.posY - LevelManager.instance.tileHeight * LevelManager.instance.fixedDiffY * i  - LevelManager.instance.fixedOffsetDiffY * layerNo , layerNo * 0.1f), Quaternion.identity) as GameObject;
                tileGameObject[ i, j ].transform.parent = layerContainer[ layerNo ].transform;
                tileGameObject[ i , j ].name = "" + i + ":" + j;
                // The sorting layer name is layerNo+i as text, so row 1 of layer 0 and row 0 of
                // layer 1 both use layer "1".
                tileGameObject[ i , j ].GetComponent<SpriteRenderer>().sortingLayerName = "" + ( layerNo + i);
                // The order starts at 0 and drops by one per column, so within a row a tile on the
                // left draws over the one to its right.
                tileGameObject[ i , j ].GetComponent<SpriteRenderer>().sortingOrder = order;
                // Child 0 draws one order above its tile, child 1 one below and hidden, and child
                // 2 one above but inactive with its Animator off.
                tileGameObject[ i , j ].transform.GetChild( 0 ).GetComponent<SpriteRenderer>().sortingLayerName = "" + ( layerNo + i);
                tileGameObject[ i , j ].transform.GetChild( 0 ).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                tileGameObject[ i , j ].transform.GetChild( 1 ).GetComponent<SpriteRenderer>().sortingLayerName = "" + ( layerNo + i);
                tileGameObject[ i , j ].transform.GetChild( 1 ).GetComponent<SpriteRenderer>().enabled = false;
                tileGameObject[ i , j ].transform.GetChild( 1 ).GetComponent<SpriteRenderer>().sortingOrder = order - 1;
                tileGameObject[ i , j ].transform.GetChild( 2 ).GetComponent<SpriteRenderer>().sortingLayerName = "" + ( layerNo + i);
                tileGameObject[ i , j ].transform.GetChild( 2 ).GetComponent<SpriteRenderer>().sortingOrder = order + 1;
                tileGameObject[ i , j ].transform.GetChild( 2 ).gameObject.SetActive(false);
                tileGameObject[ i , j ].transform.GetChild ( 2 ).GetComponent<Animator>().enabled = false;
                openTile[ i , j ] = false;
                order--;
                // These fields are overwritten for each cell, so after the loops they hold the
                // last cell and layer.
                SetColliders.instance.i = i;
                SetColliders.instance.j = j;
                SetColliders.instance.layerIndex = layerNo;
            }
            // Resetting here makes each row's order start at 0 again.
            order = 0;
        }
        LevelManager.instance.tileInfo.Add(new TileInfoContainer(layerNo, tileGameObject, openTile));
        LevelConstructor.instance.CreateLayerStructure( layerNo , tileGameObject , levelNum, stageNo);
    }
}
