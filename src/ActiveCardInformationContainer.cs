/*
 * Serializable record of one card: its index, layer, grid coordinates i and j, and a value. The
 * second constructor only stores another container in obj.
 */
using UnityEngine;

[System.Serializable]
public class ActiveCardInformationContainer
{
		public int index ;
		public int layerNum ;
		public int i ;
		public int j ;
		public int val ;
		public ActiveCardInformationContainer obj ;

		public ActiveCardInformationContainer(int index,int l , int i , int j , int val)
		{

				this.index = index;
				this.layerNum = l;
				this.i = i;
				this.j = j;
				this.val = val ;

	}
		public ActiveCardInformationContainer(ActiveCardInformationContainer obj)
		{
				this.obj = obj ;
	
	    }
}
