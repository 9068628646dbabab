/*
 * Loads the MainMenu scene by name as soon as this object wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour
{
	public RawImage img;
	public Texture2D[] texture;
	public Text tp;
	public string[] url;
	public int noOfImg;

	void Awake()
	{
		Application.LoadLevel("MainMenu");
	}
}
