using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]

public class AC: MonoBehaviour
{
		public AudioClip otherClip;
		void Start () { StartCoroutine (Wait ()); }
				/// <summary>
				/// Plays the assigned clip, waits its full length, then switches to otherClip and
				/// plays it.
				/// </summary>
				IEnumerator Wait ()
		{
				
				AudioSource audio = GetComponent<AudioSource>();
			audio.Play();
				
				// wait for the length of the clip
				yield return new WaitForSeconds(audio.clip.length);
				audio.clip = otherClip;
				// play the other clip
				audio.Play();
		}
		}
