// The example's scenes, built in code with only the objects and inspector values that the scripts
// look up or use. The tests build theirs through the same code.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.Register("Splash", Splash);
		Engine.Register("MainMenu", null);
	}

	static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	static void Splash()
	{
		GameObject camera = Make("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<EndSplash>();
		Sound();
	}

	static void Sound()
	{
		GameObject sound = Make("Sound", "Sound");
		sound.AddComponent<AudioSource>();
		sound.AddComponent<Sounds>();
	}
}
