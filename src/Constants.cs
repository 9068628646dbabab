/*
 * Holds two static twelve-entry tables read by a shared index, golden-tile targets rising from 78
 * to 126 and a display name for each entry.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
	
	public static readonly int[] targetGoldenTile=new int[]{78, 84, 88, 90, 96, 100, 105, 108, 112, 117, 120, 126};
		
	public static readonly string[] stageName = {"Egypt Exhibit 1", "Egypt Exhibit 2", "India Exhibit 1", "India Exhibit 2", "China Exhibit 1", "China Exhibit 2",
		"Aztec/Mayan Exhibit 1", "Aztec/Mayan Exhibit 2", "Roman Exhibit 1", "Roman Exhibit 2", "Royal Palace Exhibit 1", "Royal Palace Exhibit 2"
	};
	
}
