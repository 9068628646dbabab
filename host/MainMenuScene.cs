// The MainMenuScene scene: what the Unity scene holds.
using UnityEngine;

public static class MainMenuScene
{
	public static void Build()
	{
	}
}
