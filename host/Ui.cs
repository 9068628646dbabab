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

	/// <summary>A clip; scale is the scale that it leaves its object at, when it scales it.</summary>
	public static RuntimeAnimatorController Anim(string name, float length = 0.5f, Vector3? scale = null) { return new RuntimeAnimatorController(name, length, scale); }

	/// <summary>A panel that its Animator brings in: out of sight (scale 0) until a clip scales it up.</summary>
	public static GameObject Panel(string name, GameObject parent)
	{
		GameObject go = Rect(name, parent);
		go.AddComponent<Animator>();
		go.transform.localScale = Vector3.zero;
		return go;
	}
}

/// <summary>A full-screen image: while it is on screen with its image on, it takes the presses meant for what is drawn under it.</summary>
public class Backdrop : MonoBehaviour
{
}
