// The StageScene scene: what the Unity scene holds.
using UnityEngine;

public static class StageScene
{
	public static void Build()
	{
	}
}
