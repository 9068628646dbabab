// The SplashScene scene: what the Unity scene holds.
using UnityEngine;

public static class SplashScene
{
	public static void Build()
	{
	}
}
