// The example: plays the engine's part for the scripts in src/. It registers the scenes, loads
// Splash, then runs one command a line from standard input (see README).
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Registers every scene before the first Load, since Load finds a name only among registered
	/// scenes, then runs commands until standard input ends.
	/// </summary>
	public static void Main()
	{
		Scenes.Register();
		Engine.Load("Splash");
		string line;
		while ((line = Console.ReadLine()) != null)
			try
			{
				// Missing words, numbers that do not parse and unknown key names are reported as
				// bad commands and reading goes on; any other exception ends the program.
				Run(line);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("bad command: " + line);
			}
	}

	public static void Run(string line)
	{
		// A blank line splits to no words, so FirstOrDefault gives null and nothing runs.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault())
		{
			case null:
				break;
			case "load":
				Engine.Load(w[1]);
				break;
			case "pref":
				// Only the third word is tried as an int, so "pref lives 3 x" stores 3; otherwise
				// the words from the third on are rejoined with single spaces.
				if (int.TryParse(w[2], out int number))
					PlayerPrefs.SetInt(w[1], number);
				else
					PlayerPrefs.SetString(w[1], string.Join(" ", w.Skip(2)));
				break;
			case "press":
			case "move":
			case "release":
				// EndFrame copies held into the previous state, so a press gives one frame of
				// GetMouseButtonDown and a release one of GetMouseButtonUp.
				Input.mouseHeld = w[0] != "release";
				Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				Engine.Frame();
				break;
			case "key":
				// EndFrame clears the key, so it counts for this frame only.
				Input.keyDown = Enum.Parse<KeyCode>(w[1]);
				Engine.Frame();
				break;
			case "wait":
				// Frames are 1/60 s of real time apart, so "wait 0.5" runs 30 frames and "wait
				// 0.01" rounds 0.6 up to 1.
				for (int i = (int)Math.Round(float.Parse(w[1]) * 60); i > 0; i--)
					Engine.Frame();
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	static void Show()
	{
		Console.WriteLine($"scene {Application.loadedLevelName} ({Application.loadedLevel}), timeScale {Time.timeScale}");
		foreach (GameObject g in Engine.objects.Where(g => g.active))
			Console.WriteLine(Describe(g));
		foreach (var pref in PlayerPrefs.all)
			Console.WriteLine($"pref {pref.Key} = {pref.Value}");
		foreach (var (what, r) in GUI.drawn)
			Console.WriteLine($"gui {what.Replace('\n', ' ')} at ({r.x:0.#}, {r.y:0.#}) size {r.width:0.#} x {r.height:0.#}");
	}

	static string Describe(GameObject g)
	{
		Vector3 angles = g.transform.eulerAngles;
		string s = $"  {g.name} [{g.tag}] at {g.transform.position} z {angles.z:0.#}" + (angles.x != 0 || angles.y != 0 ? $" (turned {angles})" : "");
		if (g.collider != null)
			s += g.collider.isTrigger ? ", trigger" : ", solid";
		tk2dAnimatedSprite sprite = g.GetComponent<tk2dAnimatedSprite>();
		if (sprite != null)
			s += $", sprite {(sprite.anim != null ? sprite.anim.name + " " : "")}{(sprite.Playing ? "playing" : "stopped")}";
		if (g.animation != null)
			s += $", animation {(g.animation.isPlaying ? "playing" : "stopped")} at speed {g.animation.states[0].speed}";
		if (g.audio != null)
			s += $", music {(g.audio.isPlaying ? "playing" : g.audio.paused ? "paused" : "stopped")}{(g.audio.mute ? " muted" : "")} {g.audio.clip?.name}";
		LineRenderer line = g.GetComponent<LineRenderer>();
		if (line != null)
			s += ", line " + string.Join(" ", line.points);
		if (g.camera != null)
		{
			Matrix4x4 p = g.camera.projectionMatrix;
			RenderTexture t = g.camera.targetTexture;
			// The projection's [0,0] and [1,1] entries are 2/width and 2/height of the view, so
			// their reciprocals give half its size: 17.78 x 10 by default.
			s += $", camera {1 / p[0, 0]:0.##} x {1 / p[1, 1]:0.##}" + (t != null ? $" into {t.width} x {t.height}" : "");
		}
		// Drops the space left when the audio has no clip.
		return s.TrimEnd();
	}
}
