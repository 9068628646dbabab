/*
 * Moves a UI rect upward by speed each frame from its starting anchored position. Once y reaches
 * the rect's height, it jumps back to the start; reset restarts the loop from there.
 */
using UnityEngine;
using System.Collections;

public class AutoScroll : MonoBehaviour {

		Vector2 pos = Vector2.zero;
		private RectTransform rectTrans ;
		public Vector2 startPos ;
		public float speed ;
		void Awake()
		{
			rectTrans = GetComponent<RectTransform> ();
			startPos = rectTrans.anchoredPosition;
			pos = rectTrans.anchoredPosition;
		}
	    void Start()
		{
				// The coroutine is started by name so that reset can stop it with the same string.
				StartCoroutine("slowUpdate");
		}
		IEnumerator slowUpdate()
		{
				while (true){
						if (pos.y < rectTrans.sizeDelta.y)
						{
								pos.y += speed;
								rectTrans.anchoredPosition=(pos);}
						else
						{
								rectTrans.anchoredPosition=(startPos);
								pos = rectTrans.anchoredPosition;
						}
						yield return null;
				}

		}


		public void reset()
		{
			StopCoroutine("slowUpdate");
			rectTrans.anchoredPosition=(startPos);
			pos = rectTrans.anchoredPosition;
			StartCoroutine("slowUpdate");
		}
}
