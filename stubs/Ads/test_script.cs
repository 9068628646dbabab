// Stand-in for the second ad service: no network. A requested interstitial is only a mark;
// GameOver shows it if there is one and logs either way.
using UnityEngine;

public class test_script
{
	public static readonly test_script ins = new test_script();
	bool requested;

	public void RequestInterstitial() { requested = true; }
	public void GameOver()
	{
		Debug.Log(requested ? "Interstitial shown at game over" : "Game over: no interstitial ready");
		requested = false;
	}
}
