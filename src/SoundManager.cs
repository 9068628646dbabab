/*
 * Keeps one background-music player across scene loads. Awake keeps the first instance and
 * destroys later copies, and the instance property finds or creates one on demand. Play picks the
 * in-game or menu clip from the loaded scene name and sets half volume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager _instance;
	public AudioClip inGame;
	public AudioClip Gui;
	public AudioSource bgSound;
		public static SoundManager instance {
		get {
			if (_instance == null)
			{
				_instance = FindObjectOfType<SoundManager>();
				if (_instance == null)
				{
					GameObject singleton = new GameObject();
					singleton.AddComponent<AudioSource>();
					_instance = singleton.AddComponent<SoundManager>();
					singleton.name = "SoundManager";
				}
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}

	void Awake() {
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad(this);}
		else if(this != _instance) 
		{Destroy(gameObject);}
		bgSound = GetComponent<AudioSource>();
	}

	public void Play() {
			if(Application.loadedLevelName=="GamePlay"){
			bgSound.clip = inGame;
			bgSound.Play();
		}else{
			bgSound.clip = Gui;
			bgSound.Play();
		}
		bgSound.volume = .5f;
	}
		}
