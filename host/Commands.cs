// The typed commands: show, click, type, tile, hover, leave, drag, background, wait, quit. show lists
// only what is on screen, and click, type, hover, leave and drag reach only that.
using System;
using System.Collections.Generic;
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
		// Split(' ', 2) keeps everything after the first space as one argument. For example, "type
		// UserName Ann Lee" gives the command "type" and the argument "UserName Ann Lee", which
		// the type case splits again into field and text.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			// A blank line, quit, show and an unknown word return before the engine runs, so they
			// take no game time. A false result ends the input loop in Program.
			case "": return true;
			case "quit": return false;
			case "show": Show(output); return true;
			// The invariant culture makes "0.5" parse the same under every locale. A word that is
			// not a number throws, and Program's loop prints that as an error.
			case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); return !Engine.quit;
			case "click": Click(arg, output); break;
			case "type":
				string[] parts = arg.Split(' ', 2);
				GameObject field = Reach(parts[0], "input field", o => o.GetComponent<InputField>() != null, output);
				if (field != null) field.GetComponent<InputField>().text = parts.Length > 1 ? parts[1] : "";
				break;
			case "tile": Tile(arg, output); break;
			case "hover":
			case "leave":
			case "drag": Pointer(words[0], arg, output); break;
			case "background": Engine.Background(); break;
			default: output.WriteLine("unknown command " + words[0]); return true;
		}
		// Every action that breaks out of the switch then runs the engine for two frame steps
		// before the next line is read. The result turns false once Engine.quit is set.
		Engine.Run(2 * Engine.frameStep);
		return !Engine.quit;
	}

	/// <summary>On screen: active, at a scale, and inside the rect of each mask that it lies in.</summary>
	static bool OnScreen(GameObject go)
	{
		// An object counts only if it and all its ancestors are active.
		if (!go.activeInHierarchy) return false;
		Vector3 offset = Vector3.zero;
		// The walk goes from the object up to the root. offset sums the anchored positions below
		// the current transform, so at a mask it is the object's offset from that mask. For
		// example, a stage page at x = 1024 under a 1024-wide mask gives 2048 >= 1024, so it is
		// hidden. It becomes visible once its parent moves by -1024 and the offset drops to 0.
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			RectTransform rect = t as RectTransform;
			// A zero x or y scale anywhere up the chain hides the object and all its children.
			if (t.localScale.x == 0 || t.localScale.y == 0) return false;
			if (t.GetComponent<RectMask2D>() != null && (Math.Abs(offset.x) * 2 >= rect.sizeDelta.x || Math.Abs(offset.y) * 2 >= rect.sizeDelta.y)) return false;
			if (rect != null) offset += (Vector3)rect.anchoredPosition;
		}
		return true;
	}

	/// <summary>What is drawn under the topmost backdrop that is up: UI draws in hierarchy order, later on top.</summary>
	static HashSet<GameObject> Covered()
	{
		List<GameObject> drawn = new List<GameObject>();
		// Walk lists every object depth first, each parent before its children. FindLastIndex then
		// picks the last backdrop in that list that is on screen and has its Image enabled.
		foreach (GameObject root in Engine.Objects().Where(o => o.transform.parent == null)) Walk(root.transform, drawn);
		int top = drawn.FindLastIndex(o => o.GetComponent<Backdrop>() != null && OnScreen(o) && o.GetComponent<Image>().enabled);
		// Everything listed before that backdrop is covered, while the backdrop and anything after
		// it, such as its own children, stays reachable. With no such backdrop, top is -1,
		// Math.Max turns that into Take(0), and nothing is covered.
		return new HashSet<GameObject>(drawn.Take(Math.Max(top, 0)));
	}

	static void Walk(Transform t, List<GameObject> drawn)
	{
		drawn.Add(t.gameObject);
		foreach (Transform child in t) Walk(child, drawn);
	}

	/// <summary>The on-screen object of that name and kind; null, said why, when there is none or it is covered.</summary>
	static GameObject Reach(string name, string kind, Func<GameObject, bool> isKind, TextWriter output)
	{
		// When names repeat, the first on-screen match in Engine.Objects order wins.
		GameObject go = Engine.Objects().FirstOrDefault(o => o.name == name && isKind(o) && OnScreen(o));
		// A missing object and a covered one get different messages, but both make Reach return
		// null.
		if (go == null) output.WriteLine("no " + kind + " " + name);
		else if (Covered().Contains(go)) output.WriteLine(name + " is covered");
		else return go;
		return null;
	}

	static void Click(string name, TextWriter output)
	{
		GameObject go = Reach(name, "button", o => o.GetComponent<Button>() != null || o.GetComponent<Toggle>() != null, output);
		// A Button is tried before a Toggle. A Button has its onClick invoked, while a Toggle only
		// has isOn flipped.
		Selectable s = go == null ? null : go.GetComponent<Button>() ?? (Selectable)go.GetComponent<Toggle>();
		if (s == null) return;
		// A control that is not interactable is only reported, and nothing is invoked or flipped.
		if (!s.interactable) output.WriteLine(name + " is not interactable");
		else if (s is Button b) b.onClick.Invoke();
		else ((Toggle)s).isOn = !((Toggle)s).isOn;
	}

	static void Tile(string arg, TextWriter output)
	{
		// The three numbers are the index into tileInfo, then the row and column in that layer's
		// tiles array. For example, "tile 0 2 3" clicks tiles[2, 3] of the first layer. A word
		// that is not a number throws before the scene check.
		int[] n = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
		if (Application.loadedLevelName != "GamePlay" || n.Length != 3) { output.WriteLine("no tile " + arg); return; }
		GameObject tile = LevelManager.instance.tileInfo[n[0]].tiles[n[1], n[2]];
		// The tile is not called directly: its world position is turned into a screen point
		// through Camera.main and passed to Input.Click, and then the engine takes one step.
		Input.Click(Camera.main.WorldToScreenPoint(tile.transform.position));
		Engine.Step();
	}

	static void Pointer(string kind, string arg, TextWriter output)
	{
		string[] parts = arg.Split(' ');
		// Any on-screen object qualifies. Only its components that implement the matching pointer
		// interface receive the event.
		GameObject go = Reach(parts[0], "object", o => true, output);
		if (go == null) return;
		PointerEventData data = new PointerEventData();
		if (kind == "hover") foreach (IPointerEnterHandler h in go.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
		if (kind == "leave") foreach (IPointerExitHandler h in go.GetComponents<IPointerExitHandler>()) h.OnPointerExit(data);
		if (kind != "drag") return;
		// A drag needs a second word, the horizontal delta. For example, "drag Stages -300" sends
		// begin, drag and end, each with delta (-300, 0), in one call.
		data.delta = new Vector2(float.Parse(parts[1], CultureInfo.InvariantCulture), 0);
		foreach (IBeginDragHandler h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
		foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
		foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
	}

	static void Show(TextWriter output)
	{
		output.WriteLine("scene " + Application.loadedLevelName);
		HashSet<GameObject> covered = Covered();
		// An object prints one line for each kind of component it has. Only the button and toggle
		// lines show ", covered".
		foreach (GameObject go in Engine.Objects().Where(OnScreen))
		{
			string state = covered.Contains(go) ? ", covered" : "";
			Text text = go.GetComponent<Text>();
			if (text != null && text.enabled) output.WriteLine(go.name + ": " + text.text);
			Button button = go.GetComponent<Button>();
			if (button != null) output.WriteLine(go.name + " [button" + (button.interactable ? "" : ", not interactable") + state + "]");
			Toggle toggle = go.GetComponent<Toggle>();
			if (toggle != null) output.WriteLine(go.name + " [toggle " + (toggle.isOn ? "on" : "off") + (toggle.interactable ? "" : ", not interactable") + state + "]");
			InputField field = go.GetComponent<InputField>();
			if (field != null) output.WriteLine(go.name + " [input] " + field.text);
			Slider slider = go.GetComponent<Slider>();
			if (slider != null) output.WriteLine(go.name + " [slider] " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
			foreach (AudioSource audio in go.GetComponents<AudioSource>().Where(a => a.isPlaying))
				output.WriteLine(go.name + " [playing " + audio.clip.name + (audio.mute ? ", muted]" : "]"));
		}
		// The board is printed only in GamePlay, and only once the LevelManager exists and has a
		// tileInfo list.
		if (Application.loadedLevelName == "GamePlay" && LevelManager.instance && LevelManager.instance.tileInfo != null)
			foreach (TileInfoContainer layer in LevelManager.instance.tileInfo)
			{
				// Each layer prints one line per row i, with the columns j joined by spaces.
				output.WriteLine("layer " + layer.layerNum + " (+ takes a click)");
				for (int i = 0; i < layer.tiles.GetLength(0); i++)
					output.WriteLine("  " + string.Join(" ", Enumerable.Range(0, layer.tiles.GetLength(1)).Select(j => Cell(layer.tiles[i, j]))));
			}
	}

	static string Cell(GameObject tile)
	{
		// A missing or inactive slot prints ".". Otherwise the cell shows child 0's name, the Face
		// in TilePrefab, with "+" added while the box collider is enabled.
		if (tile == null || !tile.activeInHierarchy) return ".";
		return tile.transform.GetChild(0).name + (tile.GetComponent<BoxCollider2D>().enabled ? "+" : "");
	}
}
