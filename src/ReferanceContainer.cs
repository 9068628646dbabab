/*
 * Serializable pair of integers, both set together by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class ReferanceContainer {

	public int i;
	public int j;

	public ReferanceContainer(int i,int j)
	{
		this.i=i;
		this.j=j;
	}

}
