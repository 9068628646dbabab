// The start: plays Unity's part. It registers the scenes, loads scene 0 and then runs the typed
// commands from standard input, one a line, until quit or the end of input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Commands.Run(line, Console.Out)) break;
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
			}
		}
	}
}

public static class Host
{
	public static void Start()
	{
		Engine.RegisterScene("Splash", SplashScene.Build);
		Engine.RegisterScene("MainMenu", MainMenuScene.Build);
		Engine.RegisterScene("StageScene", StageScene.Build);
		Engine.RegisterScene("GamePlay", GamePlayScene.Build);
		Engine.RegisterScene("AchivmentScene", AchivmentScene.Build);
		Application.LoadLevel(0);
		Engine.Run(0.1f);
	}
}
