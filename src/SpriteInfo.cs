/*
 * Serializable pairing of a name string with a Sprite, both set by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class SpriteInfo {

	public string spriteName;
	public Sprite spriteImg;
	public SpriteInfo(string spriteName,Sprite spriteImg)
	{
		this.spriteName=spriteName;
		this.spriteImg=spriteImg;
	}
}
