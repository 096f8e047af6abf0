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

	// A fresh run that starts in the given scene.
	public static void Begin(string scene)
	{
		Engine.Reset();
		CreateLinearPath.life = 3;
		Engine.Load(scene);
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
}
