/*
 * Drives the game from text commands. Boot resets the Engine, registers the scene builders and the
 * sound prefab, loads Home and runs one frame. Execute splits a line into words and hands them to
 * Run. For commands that need a target, Run finds it by path with Find and then sends messages or
 * sets component values. Find and Show order scene roots the same way and number same-named active
 * siblings the same way, so a name Show prints can be typed back as a path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The player: registers the scenes and prefabs, loads Home, and carries out typed commands.</summary>
public class Player
{
	/// <summary>
	/// Help is printed for unknown commands and for arguments that are missing or not numbers.
	/// </summary>
	public const string Help = "commands: show | click PATH [X Y] | press PATH | release PATH | hover PATH | unhover PATH | drag PATH ONTO"
		+ " | type PATH TEXT | color PATH R G B | point X Y | key | menu PATH ITEM | load SCENE | wait SECONDS | quit";

	/// <summary>Starts the game afresh: the scene builders, the prefabs, and Home, loaded as Unity would.</summary>
	public static void Boot()
	{
		Engine.Reset();
		Engine.RegisterScene("Home", HomeScene.Build);
		Engine.RegisterScene("VELNOLOR", VelnolorScene.Build);
		Engine.RegisterScene("Game01", GameScenes.Game01);
		Engine.RegisterScene("Game02", GameScenes.Game02);
		Engine.RegisterScene("Game03", GameScenes.Game03);
		Engine.RegisterScene("Examples", ExamplesScene.Build);
		Engine.RegisterPrefab("Prefabs/SoundPlayObject", HomeScene.SoundPlayObject);
		// One frame runs after the load, so Home is in place before the first command is read.
		SceneManager.LoadScene("Home");
		Engine.Frame();
	}

	/// <summary>Carries out one command line; false when it asks to quit.</summary>
	public bool Execute(string line)
	{
		// Splitting on a null separator array splits on any whitespace, and RemoveEmptyEntries
		// drops the empty pieces that runs of spaces would leave.
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		// The left-trimmed line is passed on so that type can recover its text with the original
		// spacing.
		try { return Run(words[0], words.Skip(1).ToArray(), line.TrimStart()); }
		catch (FormatException) { Console.WriteLine("? " + Help); }
		catch (IndexOutOfRangeException) { Console.WriteLine("? " + Help); }
		return true;
	}

	bool Run(string command, string[] args, string line)
	{
		GameObject target = null;
		// Only these commands resolve args[0] first. Find returns null when no active object
		// matches the path.
		if (new[] { "click", "press", "release", "hover", "unhover", "drag", "type", "color", "menu" }.Contains(command))
		{
			target = Find(args[0]);
			if (!target) { Console.WriteLine("? nothing active at " + args[0]); return true; }
		}
		switch (command)
		{
			case "show": Show(); break;
			case "click":
				// A click first moves the pointer onto the target, shifted by the optional X Y. It
				// then presses a key and runs a frame, and sends OnClick only if the target is
				// still active after that frame.
				if (!Reachable(target)) break;
				Vector3 at = target.transform.position;
				if (args.Length >= 3) at += new Vector3(Number(args[1]), Number(args[2]), 0);
				PointAt(at, target);
				Input.PressAnyKey();
				Engine.Frame();
				if (target.activeInHierarchy) target.SendMessage("OnClick");
				break;
			case "press":
			case "release":
				if (Reachable(target)) target.SendMessage("OnPress", command == "press");
				break;
			case "hover":
			case "unhover":
				if (Reachable(target)) target.SendMessage("OnHover", command == "hover");
				break;
			case "drag":
				UIDragDropItem item = target.GetComponent<UIDragDropItem>();
				// ONTO is found by path like the item. A missing place or a target with no
				// UIDragDropItem stops the drag.
				GameObject onto = Find(args[1]);
				if (item == null || !onto) { Console.WriteLine("? drag needs an item and a place to drop it"); break; }
				item.StartDragging();
				PointAt(onto.transform.position, onto);
				item.Drop(onto);
				break;
			case "type":
				UIInput input = target.GetComponent<UIInput>();
				if (input == null) { Console.WriteLine("? no input at " + args[0]); break; }
				// The text starts one character after the path that follows the command. For "type
				// Name hi", the first space is at 4, "Name" is found at 5, and start = 5+4+1 = 10,
				// giving "hi". A line with no text gives "".
				int start = line.IndexOf(args[0], line.IndexOf(' ')) + args[0].Length + 1;
				input.value = start < line.Length ? line.Substring(start) : "";
				break;
			case "color":
				UIColorPicker picker = target.GetComponent<UIColorPicker>();
				if (picker == null) { Console.WriteLine("? no colour picker at " + args[0]); break; }
				// Fewer than three numbers makes c[2] throw IndexOutOfRangeException, and Execute
				// then prints help.
				float[] c = args.Skip(1).Take(3).Select(Number).ToArray();
				// Any component above 1 marks all three as 0–255. For example, "255 128 0" becomes
				// 1, about 0.502, and 0. Otherwise the values are taken as 0–1.
				float scale = c.Any(v => v > 1) ? 255f : 1f;
				picker.value = new Color(c[0] / scale, c[1] / scale, c[2] / scale);
				break;
			case "point":
				// Screen coordinates become UI world coordinates by subtracting half the screen
				// size, the reverse of what PointAt does for lastEventPosition.
				PointAt(new Vector3(Number(args[0]) - Screen.width / 2f, Number(args[1]) - Screen.height / 2f, 0), null);
				break;
			case "key": Input.PressAnyKey(); break;
			case "menu": Menu(target, string.Join(" ", args.Skip(1))); break;
			case "load": SceneManager.LoadScene(args[0]); break;
			case "wait": Engine.Run(Number(args[0])); break;
			case "quit": return false;
			default: Console.WriteLine("? " + Help); break;
		}
		return true;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on any machine locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static bool Reachable(GameObject go)
	{
		BoxCollider col = go.GetComponent<BoxCollider>();
		// A click needs a collider that is present and enabled. Otherwise this prints which of the
		// two is missing.
		if (col != null && col.enabled) return true;
		Console.WriteLine("? " + go.name + (col == null ? " has no collider" : ": its collider is off"));
		return false;
	}

	static void PointAt(Vector3 world, GameObject hit)
	{
		UICamera.lastWorldPosition = world;
		UICamera.lastEventPosition = new Vector2(world.x + Screen.width / 2f, world.y + Screen.height / 2f);
		// The hit normal is the target's back vector turned by its rotation, so a surface turned
		// 30° reports a turned normal.
		UICamera.lastHit = new RaycastHit { point = world, normal = hit ? hit.transform.rotation * Vector3.back : Vector3.back };
	}

	static void Menu(GameObject target, string item)
	{
		// The first public or private instance method whose ContextMenu item equals the joined
		// words is run through Engine.Guard.
		foreach (Component c in target.GetComponents<Component>())
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.GetCustomAttribute<ContextMenu>()?.menuItem == item)
				{
					Engine.Guard(() => m.Invoke(c, null));
					return;
				}
		Console.WriteLine("? no menu item '" + item + "' on " + target.name);
	}

	static IEnumerable<GameObject> SceneRoots()
	{
		// Active roots come in scene load order. DontDestroyOnLoad roots sort last because their
		// key is int.MaxValue.
		return Engine.Roots.Where(r => r.activeSelf)
			.OrderBy(r => r.scene.name == "DontDestroyOnLoad" ? int.MaxValue : Engine.LoadedScenes.IndexOf(r.scene.name));
	}

	/// <summary>Names joined by '/', from a scene's root; NAME#N is the N-th active one of that name.</summary>
	public static GameObject Find(string path)
	{
		return Find(SceneRoots().ToList(), path.Split('/'), 0);
	}

	static GameObject Find(List<GameObject> candidates, string[] names, int depth)
	{
		string name = names[depth];
		int nth = 0;
		int hash = name.LastIndexOf('#');
		// "Hole#2" means the second active Hole. A leading "#" (hash 0) or a suffix that is not a
		// number leaves the whole text as the name.
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth)) name = name.Substring(0, hash);
		int seen = 0;
		foreach (GameObject go in candidates)
		{
			// Inactive objects are skipped before counting, matching NameOf. Without #N, a first
			// match that lacks the rest of the path lets the search try the next sibling with the
			// same name.
			if (!go.activeSelf || go.name != name || (nth > 0 && ++seen != nth)) continue;
			if (depth == names.Length - 1) return go;
			GameObject found = Find(Children(go).ToList(), names, depth + 1);
			if (found) return found;
		}
		return null;
	}

	static IEnumerable<GameObject> Children(GameObject go)
	{
		for (int i = 0; i < go.transform.childCount; i++) yield return go.transform.GetChild(i).gameObject;
	}

	/// <summary>The active objects of the loaded scenes, with what a person would see on each.</summary>
	public static void Show()
	{
		StringBuilder sb = new StringBuilder();
		string scene = null;
		List<GameObject> roots = SceneRoots().ToList();
		foreach (GameObject root in roots)
		{
			// Roots arrive grouped by scene, so each scene header is printed once, before its
			// objects.
			if (root.scene.name != scene) sb.AppendLine("[" + (scene = root.scene.name) + "]");
			ShowTree(root, NameOf(root, roots), 0, sb);
		}
		Console.Write(sb.ToString());
	}

	static string NameOf(GameObject go, IEnumerable<GameObject> siblings)
	{
		List<GameObject> same = siblings.Where(s => s.activeSelf && s.name == go.name).ToList();
		// Two active siblings named Close are shown as Close#1 and Close#2. A unique name gets no
		// suffix.
		return same.Count > 1 ? go.name + "#" + (same.IndexOf(go) + 1) : go.name;
	}

	static void ShowTree(GameObject go, string name, int depth, StringBuilder sb)
	{
		sb.Append(new string(' ', depth * 2)).Append(name).AppendLine(Describe(go));
		foreach (GameObject child in Children(go).Where(c => c.activeSelf))
			ShowTree(child, NameOf(child, Children(go)), depth + 1, sb);
	}

	static string Describe(GameObject go)
	{
		StringBuilder sb = new StringBuilder();
		UILabel label = go.GetComponent<UILabel>();
		// Newlines in label text are escaped so each object stays on one output line.
		if (label != null) sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null && sprite.spriteName != "") sb.Append(" [sprite ").Append(sprite.spriteName).Append(']');
		UITexture texture = go.GetComponent<UITexture>();
		if (texture != null && texture.mainTexture) sb.Append(" [texture ").Append(texture.mainTexture.name).Append(' ').Append(texture.width).Append('x').Append(texture.height).Append(']');
		else if (texture != null) sb.Append(" [texture none]");
		UIWidget widget = go.GetComponent<UIWidget>();
		Color32 tint = widget != null ? (Color32)widget.color : new Color32(255, 255, 255, 255);
		// The tint is shown only when it is not pure white (765 = 3×255). An object with no widget
		// counts as white.
		if (tint.r + tint.g + tint.b < 765) sb.Append(" #").Append(tint.r.ToString("x2")).Append(tint.g.ToString("x2")).Append(tint.b.ToString("x2"));
		if (widget != null && widget.alpha < 1f) sb.Append(" alpha ").Append(widget.alpha.ToString("0.##", CultureInfo.InvariantCulture));
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		if (bar != null) sb.Append(" [bar ").Append(bar.value.ToString("0.00", CultureInfo.InvariantCulture)).Append(']');
		UIInput input = go.GetComponent<UIInput>();
		if (input != null) sb.Append(" [input \"").Append(input.value).Append("\"]");
		Vector3 euler = go.transform.localRotation.eulerAngles;
		// The rotation is shown only when the Euler angles differ from zero by more than 0.01.
		if (euler.magnitude > 0.01f) sb.Append(" [rotation ").Append(euler).Append(']');
		BoxCollider col = go.GetComponent<BoxCollider>();
		if (col != null && !col.enabled) sb.Append(" (collider off)");
		return sb.ToString();
	}
}
