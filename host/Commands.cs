// The typed commands: show, click, type, tile, hover, leave, drag, wait, quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>Runs one command line; false on quit.</summary>
	public static bool Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "": return true;
			case "quit": return false;
			case "show": Show(output); return true;
			case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return !Engine.quit;
			case "click": Click(arg, output); break;
			case "type":
				string[] parts = arg.Split(' ', 2);
				InputField field = Active<InputField>(parts[0]);
				if (field == null) output.WriteLine("no input field " + parts[0]);
				else field.text = parts.Length > 1 ? parts[1] : "";
				break;
			case "tile": Tile(arg, output); break;
			case "hover":
			case "leave":
			case "drag": Pointer(words[0], arg, output); break;
			default: output.WriteLine("unknown command " + words[0]); return true;
		}
		Engine.Run(2 * Engine.frameStep);
		return !Engine.quit;
	}

	static T Active<T>(string name) where T : Component
	{
		return Engine.Objects().Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	static void Click(string name, TextWriter output)
	{
		Selectable s = Active<Button>(name) ?? (Selectable)Active<Toggle>(name);
		if (s == null) output.WriteLine("no button " + name);
		else if (!s.interactable) output.WriteLine(name + " is not interactable");
		else if (s is Button b) b.onClick.Invoke();
		else ((Toggle)s).isOn = !((Toggle)s).isOn;
	}

	static void Tile(string arg, TextWriter output)
	{
		int[] n = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
		if (Application.loadedLevelName != "GamePlay" || n.Length != 3) { output.WriteLine("no tile " + arg); return; }
		GameObject tile = LevelManager.instance.tileInfo[n[0]].tiles[n[1], n[2]];
		Input.Click(Camera.main.WorldToScreenPoint(tile.transform.position));
		Engine.Step();
	}

	static void Pointer(string kind, string arg, TextWriter output)
	{
		string[] parts = arg.Split(' ');
		GameObject go = Engine.Objects().FirstOrDefault(o => o.name == parts[0] && o.activeInHierarchy);
		if (go == null) { output.WriteLine("no object " + parts[0]); return; }
		PointerEventData data = new PointerEventData();
		if (kind == "hover") foreach (IPointerEnterHandler h in go.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
		if (kind == "leave") foreach (IPointerExitHandler h in go.GetComponents<IPointerExitHandler>()) h.OnPointerExit(data);
		if (kind != "drag") return;
		data.delta = new Vector2(float.Parse(parts[1], CultureInfo.InvariantCulture), 0);
		foreach (IBeginDragHandler h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
		foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
		foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
	}

	static void Show(TextWriter output)
	{
		output.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Objects().Where(o => o.activeInHierarchy))
		{
			Text text = go.GetComponent<Text>();
			if (text != null && text.enabled) output.WriteLine(go.name + ": " + text.text);
			Button button = go.GetComponent<Button>();
			if (button != null) output.WriteLine(go.name + " [button" + (button.interactable ? "]" : ", not interactable]"));
			Toggle toggle = go.GetComponent<Toggle>();
			if (toggle != null) output.WriteLine(go.name + " [toggle " + (toggle.isOn ? "on" : "off") + (toggle.interactable ? "]" : ", not interactable]"));
			InputField field = go.GetComponent<InputField>();
			if (field != null) output.WriteLine(go.name + " [input] " + field.text);
			Slider slider = go.GetComponent<Slider>();
			if (slider != null) output.WriteLine(go.name + " [slider] " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
			foreach (AudioSource audio in go.GetComponents<AudioSource>().Where(a => a.isPlaying))
				output.WriteLine(go.name + " [playing " + audio.clip.name + (audio.mute ? ", muted]" : "]"));
		}
		if (Application.loadedLevelName == "GamePlay" && LevelManager.instance && LevelManager.instance.tileInfo != null)
			foreach (TileInfoContainer layer in LevelManager.instance.tileInfo)
			{
				output.WriteLine("layer " + layer.layerNum + " (+ takes a click)");
				for (int i = 0; i < layer.tiles.GetLength(0); i++)
					output.WriteLine("  " + string.Join(" ", Enumerable.Range(0, layer.tiles.GetLength(1)).Select(j => Cell(layer.tiles[i, j]))));
			}
	}

	static string Cell(GameObject tile)
	{
		if (tile == null || !tile.activeInHierarchy) return ".";
		return tile.transform.GetChild(0).name + (tile.GetComponent<BoxCollider2D>().enabled ? "+" : "");
	}
}
