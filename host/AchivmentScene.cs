// The AchivmentScene scene: what the Unity scene holds.
using UnityEngine;

public static class AchivmentScene
{
	public static void Build()
	{
	}
}
