/*
 * Turns typed lines into frames: Launch points saved data at a folder, resets the engine and opens
 * Menu, then Do maps each command to a short run of Engine.Frame calls. Stroke and Pair build
 * gestures as lists of touch arrays, one array per frame, and Touches plays them until a quit is
 * asked for. Typed points count from the top-left and Point flips them. Show prints the last
 * frame's GUI, renderers, figures and camera.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the player's part: turns typed commands into frames of touches and keys, and shows the
/// screen as text. Screen points are pixels from the top-left corner.
/// </summary>
public static class Player
{
	/// <summary>Starts the player afresh on the Menu scene, with progress and settings kept in dataFolder.</summary>
	public static void Launch(string dataFolder)
	{
		// Set before Engine.Reset, which reads PlayerPrefs.txt from this folder.
		Application.persistentDataPath = dataFolder;
		System.IO.Directory.CreateDirectory(dataFolder);
		Engine.Reset();
		Scenes.Register();
		// Needs Register first, since LoadScene calls the builder stored under the name; false
		// skips OnLevelWasLoaded.
		Engine.LoadScene("Menu", false);
	}

	public static void Do(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		switch (w[0])
		{
		case "tap":
			// "tap on NAME" taps a named object; "tap X Y" is two frames, Began then Ended, at a
			// typed point.
			if (w.Length > 2 && w[1] == "on")
				Drag(new[] { w[2] });
			else
				Touches(Stroke(Point(w[1], w[2]), Point(w[1], w[2]), 1));
			break;
		case "drag":
			Drag(w[2..]);
			break;
		case "pan":
			Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Touches(Stroke(centre, centre, 1));
			// A slow drag: half a second or more, so letting go doesn't recentre the camera.
			List<Touch[]> strokes = new List<Touch[]> { new[] { At(centre, Vector2Zero, 2, TouchPhase.Began) } };
			// Twenty steps, with y negated since typed y grows downward: pan 200 100 gives steps
			// of (10, -5) from the centre (640, 360), ending at (840, 260).
			Vector2 step = new Vector2(Number(w[1]) / 20, -Number(w[2]) / 20);
			for (int i = 1; i <= 20; i++)
				strokes.Add(new[] { At(new Vector2(centre.x + step.x * i, centre.y + step.y * i), step, 2, TouchPhase.Moved) });
			// With the Began frame that is 22 frames, about 0.73 s.
			strokes.Add(new[] { At(new Vector2(centre.x + step.x * 20, centre.y + step.y * 20), Vector2Zero, 2, TouchPhase.Ended) });
			Touches(strokes);
			break;
		case "doubletap":
			Vector2 p = Point(w[1], w[2]);
			Touches(Stroke(p, p, 1));
			// tapCount 2 on the second stroke makes the four frames a double tap.
			Touches(Stroke(p, p, 2));
			break;
		case "pinch":
			// Two fingers 600 pixels apart on a level line through the centre.
			float half = Number(w[1]) / 2;
			Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Touches(new List<Touch[]> {
				Pair(c, 300, 0, TouchPhase.Began),
				Pair(c, 300 + half, half, TouchPhase.Moved),
				Pair(c, 300 + half, 0, TouchPhase.Ended) });
			break;
		case "key":
			Engine.Frame(new Touch[0], w[1] == "escape" ? KeyCode.Escape : KeyCode.None);
			break;
		case "wait":
			// Seconds times 30, rounded: wait 1.5 runs 45 frames, fewer if the game quits.
			for (int i = 0; i < Math.Round(Number(w[1]) * 30) && !Engine.QuitRequested; i++)
				Engine.Frame(new Touch[0], null);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	static Vector2 Vector2Zero { get { return new Vector2(0, 0); } }
	/// <summary>
	/// Invariant culture, so a decimal point parses the same under any locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>From the top-left pixels typed to a touch position from the bottom-left.</summary>
	static Vector2 Point(string x, string y) { return new Vector2(Number(x), Screen.height - Number(y)); }

	static Touch At(Vector2 position, Vector2 delta, int taps, TouchPhase phase)
	{
		return new Touch { position = position, deltaPosition = delta, tapCount = taps, phase = phase };
	}

	static Touch[] Pair(Vector2 centre, float offset, float delta, TouchPhase phase)
	{
		return new[] {
			At(new Vector2(centre.x - offset, centre.y), new Vector2(-delta, 0), 1, phase),
			At(new Vector2(centre.x + offset, centre.y), new Vector2(delta, 0), 1, phase) };
	}

	/// <summary>One finger down on the first point, moved across the rest, up on the last.</summary>
	static List<Touch[]> Stroke(Vector2 first, Vector2 last, int taps, params Vector2[] across)
	{
		// One Began, a Moved for each point in across with its delta from the point before, and an
		// Ended at last.
		List<Touch[]> frames = new List<Touch[]> { new[] { At(first, Vector2Zero, taps, TouchPhase.Began) } };
		Vector2 previous = first;
		foreach (Vector2 point in across)
		{
			frames.Add(new[] { At(point, point - previous, taps, TouchPhase.Moved) });
			previous = point;
		}
		frames.Add(new[] { At(last, last - previous, taps, TouchPhase.Ended) });
		return frames;
	}

	static void Drag(string[] names)
	{
		Vector2[] points = new Vector2[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			GameObject target = GameObject.Find(names[i]);
			if (target == null)
			{
				Console.WriteLine("nothing named " + names[i] + " is on screen");
				return;
			}
			// Screen points already count from the bottom-left, so unlike Point no flip is needed;
			// the first missing or off-screen name sends no touch at all.
			Vector3 s = UnityEngine.Camera.main.WorldToScreenPoint(target.transform.position);
			if (s.x < 0 || s.x >= Screen.width || s.y < 0 || s.y >= Screen.height)
			{
				Console.WriteLine(names[i] + " is off screen");
				return;
			}
			points[i] = new Vector2(s.x, s.y);
		}
		// across includes the last point, so the Ended frame repeats it with a zero delta; a
		// single name makes a tap.
		Touches(Stroke(points[0], points[points.Length - 1], 1, points[1..]));
	}

	static void Touches(List<Touch[]> frames)
	{
		// Frames left after a quit is requested are dropped.
		foreach (Touch[] frame in frames)
			if (!Engine.QuitRequested)
				Engine.Frame(frame, null);
	}

	/// <summary>Prints what the screen holds: GUI drawn, visible renderers, the walkers and camera.</summary>
	static void Show()
	{
		Console.WriteLine("-- screen at {0:0.00}s, scene {1}", Time.time, Application.loadedLevelName);
		// GUI.Drawn is cleared at each OnGUI pass, so this is the last frame's drawing.
		foreach (string drawn in GUI.Drawn)
			Console.WriteLine("gui " + drawn);
		foreach (GUITexture t in UnityEngine.Object.FindObjectsOfType<GUITexture>())
			Console.WriteLine("gui texture {0} {1}", t.pixelInset, t.texture.name);
		Camera camera = UnityEngine.Camera.main;
		foreach (Renderer r in UnityEngine.Object.FindObjectsOfType<Renderer>())
		{
			if (!r.enabled)
				continue;
			Material m = r.sharedMaterial;
			Vector3 s = camera.WorldToScreenPoint(r.transform.position);
			// y is turned back to top-left pixels, so a printed point can be typed into tap.
			Console.WriteLine("{0}: {1}{2} {3} at ({4:0}, {5:0})", r.name, m.name, m.mainTexture == null ? "" : " showing " + m.mainTexture.name,
				m.color, s.x, Screen.height - s.y);
		}
		foreach (Character hero in UnityEngine.Object.FindObjectsOfType<Character>())
		{
			Console.WriteLine("hero on tile {0}, route {1}{2}", TileUnder(hero.transform.position), Names(hero.route), hero.stuck ? ", stuck" : "");
			GameObject clone = GameObject.Find("Clone");
			if (clone != null)
				Console.WriteLine("clone on tile {0}, route {1}{2}{3}", TileUnder(clone.transform.position), Names(clone.GetComponent<CloneCharacter>().route),
					clone.GetComponent<CloneCharacter>().stuck ? ", stuck" : "", hero.CloneActive ? ", in control" : "");
			Console.WriteLine("stars {0}", camera.GetComponent<GameGUI>().collectables);
		}
		Console.WriteLine("camera at {0}, size {1:0.##}", camera.transform.position, camera.orthographicSize);
	}

	static string TileUnder(Vector3 position)
	{
		// Only x and z count; tiles lie one unit apart, so at most one is within 0.5.
		foreach (Tiles t in UnityEngine.Object.FindObjectsOfType<Tiles>())
			if (Vector2.Distance(new Vector2(t.transform.position.x, t.transform.position.z), new Vector2(position.x, position.z)) < 0.5f)
				return t.name;
		return "none";
	}

	static string Names(List<GameObject> route)
	{
		List<string> names = new List<string>();
		// Null entries print as - so the route keeps its length.
		foreach (GameObject g in route)
			names.Add(g == null ? "-" : g.name);
		return "[" + string.Join(" ", names) + "]";
	}
}
