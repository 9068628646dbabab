// The Splash scene: SplashScreen with its image and text; its Awake loads MainMenu.
using UnityEngine;
using UnityEngine.UI;

public static class SplashScene
{
	public static void Build()
	{
		GameObject canvas = Ui.Rect("Splash");
		SplashScreen splash = canvas.AddComponent<SplashScreen>();
		splash.img = Ui.Add<RawImage>("img", canvas);
		splash.tp = Ui.Text("tp", canvas);
		splash.texture = new Texture2D[0];
		splash.url = new string[0];
	}
}
