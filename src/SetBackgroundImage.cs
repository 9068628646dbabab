/*
 * Puts a given sprite on this object's SpriteRenderer. Awake stores the component in a static
 * field so other code can call SetBackground without a reference.
 */
using UnityEngine;

public class SetBackgroundImage : MonoBehaviour 
{
	public static SetBackgroundImage instance=null;
	SpriteRenderer sr;
	
	void Awake()
	{
		instance=this;
	}

	public void SetBackground(Sprite backgroundSprite)
	{
		sr=GetComponent<SpriteRenderer>();
		sr.sprite=backgroundSprite;
	}

	void Update () 
	{
	
	}
}
