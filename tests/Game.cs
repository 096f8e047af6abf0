// Test helper: runs the example's commands on the example's scenes and captures what the game logs.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	static Game() => Scenes.Register();

	// A fresh run: no scene, no prefs, and the three lives that a new start of the game has.
	public static void Begin()
	{
		Engine.Reset();
		CreateLinearPath.life = 3;
	}

	public static string Play(params string[] commands)
	{
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			foreach (string command in commands)
				Program.Run(command);
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	public static GameObject Find(string name) => Engine.objects.First(g => g.name == name);

	// Starts a level from the prefs, as the main menu would, and waits until play runs.
	public static GameObject[] Level(int animal, int level, int insane = 0, string mute = "no", string tutorial = "false", float wait = 2)
	{
		Begin();
		Play($"pref animal {animal}", $"pref level_num {level}", $"pref insane {insane}", $"pref mute {mute}",
			$"pref tutorialPopUpEnable {tutorial}", "load CreateFence", $"wait {wait}");
		return GameObject.FindGameObjectsWithTag("Player");
	}

	public static GameObject Place(GameObject animal, float x, float y, float angle)
	{
		animal.transform.position = new Vector3(x, y, 0);
		animal.transform.eulerAngles = new Vector3(0, 0, angle);
		animal.GetComponent<AnimalPath>().angle = angle;
		return animal;
	}

	// The screen pixel over a world point.
	public static string At(float x, float y) => $"{(x + 17.78f) * 1920 / 35.56f} {(y + 10) * 54}";

	public static string Fence(float x1, float y1, float x2, float y2) =>
		Play("press " + At(x1, y1), "move " + At(x2, y2), "release " + At(x2, y2));

	public static bool Drew(string what) => GUI.drawn.Any(d => d.what == what);

	// Clicks the middle of what the GUI drew under that name in the last frame.
	public static void Click(string what)
	{
		Rect r = GUI.drawn.Last(d => d.what == what).rect;
		string at = $"{r.x + r.width / 2} {Screen.height - r.y - r.height / 2}";
		Play("press " + at, "release " + at);
	}
}
