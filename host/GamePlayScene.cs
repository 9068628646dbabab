// The GamePlayScene scene: what the Unity scene holds.
using UnityEngine;

public static class GamePlayScene
{
	public static void Build()
	{
	}
}
