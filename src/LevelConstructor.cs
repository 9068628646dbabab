using UnityEngine;

public partial class LevelConstructor : MonoBehaviour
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
}
