// Helpers for the scene builders: each makes a UI object (with a RectTransform) under a parent.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Ui
{
	public static GameObject Go(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static GameObject Rect(string name, GameObject parent = null)
	{
		GameObject go = Go(name, parent);
		go.AddComponent<RectTransform>();
		return go;
	}

	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Rect(name, parent).AddComponent<T>();
	}

	public static Text Text(string name, GameObject parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	public static Button Button(string name, GameObject parent, UnityAction onClick = null)
	{
		Button b = Add<Button>(name, parent);
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	public static Toggle Toggle(string name, GameObject parent, UnityAction onChange = null, bool isOn = true)
	{
		Toggle t = Add<Toggle>(name, parent);
		t.isOn = isOn;
		if (onChange != null) t.onValueChanged.AddListener(v => onChange());
		return t;
	}

	public static AudioSource Audio(string name, GameObject parent, AudioClip clip = null)
	{
		AudioSource a = Go(name, parent).AddComponent<AudioSource>();
		a.clip = clip;
		return a;
	}

	public static AudioClip Clip(string name, float length = 1) { return new AudioClip(name, length); }

	public static RuntimeAnimatorController Anim(string name, float length = 0.5f) { return new RuntimeAnimatorController(name, length); }
}
