// Stand-in for Unity's static services: Time, Application, PlayerPrefs (in memory), Resources (files
// under Resources/ beside the build), Input (set by the host each frame), Screen and Debug.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal const double step = 1 / 60.0;
		internal static double now, real;
		static float delta;
		public static float timeScale = 1;
		public static float time => (float)now;
		public static float deltaTime => delta;
		public static float realtimeSinceStartup => (float)real;

		internal static void Advance()
		{
			// Every frame lasts exactly 1/60 s of real time in this stub, unlike Unity, which
			// measures it.
			real += step;
			delta = (float)(step * timeScale);
			now += delta;
		}
	}

	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static int targetFrameRate;
		public static ThreadPriority backgroundLoadingPriority;
		public static void LoadLevel(string name) => Engine.pendingLoad = name;
		public static void LoadLevel(int index) => Engine.pendingLoad = index;
		public static void LoadLevelAsync(string name) => Engine.pendingLoad = name;
		public static void LoadLevelAsync(int index) => Engine.pendingLoad = index;
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> all = new SortedDictionary<string, object>();
		public static bool HasKey(string key) => all.ContainsKey(key);
		public static int GetInt(string key) => all.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static string GetString(string key) => all.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => all[key] = value;
		public static void SetString(string key, string value) => all[key] = value;
		public static void DeleteAll() => all.Clear();
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".png"))
			{
				byte[] png = File.ReadAllBytes(file + ".png");
				return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { name = path };
			}
			if (File.Exists(file + ".wav"))
				return new AudioClip { name = path };
			if (File.Exists(file + ".guiskin"))
				return new GUISkin
				{
					name = path,
					customStyles = File.ReadAllLines(file + ".guiskin")
						.Select(line => new GUIStyle { normal = { background = line == "-" ? null : (Texture2D)Load(line) } }).ToArray()
				};
			return null;
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		static bool wasHeld;
		public static bool mouseHeld;
		public static KeyCode keyDown;
		public static Vector3 mousePosition { get; set; }
		/// <summary>
		/// The button argument is ignored, so every button number reads the one mouse state; Unity
		/// tracks each button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => mouseHeld && !wasHeld;
		public static bool GetMouseButton(int button) => mouseHeld;
		public static bool GetMouseButtonUp(int button) => !mouseHeld && wasHeld;
		public static bool GetKeyDown(KeyCode key) => keyDown == key;

		internal static void EndFrame()
		{
			wasHeld = mouseHeld;
			keyDown = KeyCode.None;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 x 1080 in this stub, unlike Unity, which reports the actual window size.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}
