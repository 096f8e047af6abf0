// The example's scenes, built in code with only the objects and inspector values that the scripts
// look up or use. The tests build theirs through the same code.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Load by index takes the position in this list, so Splash is level 0, MainMenu 1, CreateFence
	/// 2, Freehand 3 and Props 4.
	/// </summary>
	public static void Register()
	{
		Engine.Register("Splash", Splash);
		// The menu is not part of these files; this scene does its part: a new game starts with three lives.
		Engine.Register("MainMenu", () => CreateLinearPath.life = 3);
		Engine.Register("CreateFence", CreateFence);
		Engine.Register("Freehand", Freehand);
		Engine.Register("Props", Props);
	}

	/// <summary>
	/// Make puts the object in the scene and MakePrefab takes it out again, so it gets no Start,
	/// Update or physics, and later AddComponent calls send it no Awake; only Instantiate copies
	/// join the scene.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged") => Engine.MakePrefab(Make(name, tag));

	static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A depth of 1 lets boxes at the same z overlap in z, which the contact test needs before it
	/// sends any message.
	/// </summary>
	static BoxCollider Box(GameObject g, float width, float height, bool trigger)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1);
		box.isTrigger = trigger;
		return box;
	}

	static GameObject View(string name, string tag)
	{
		GameObject camera = Make(name, tag, 0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<RenderarCa>();
		return camera;
	}

	static GameObject Line()
	{
		GameObject line = Prefab("Line");
		line.AddComponent<LineRenderer>();
		return line;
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

	static void CreateFence()
	{
		View("Main Camera", "MainCamera");
		// Only the main view is tagged MainCamera, so Camera.main picks it.
		View("Render Camera", "Untagged").AddComponent<CreateRender>();
		GameObject arrow = Make("Arrow");
		// Inactive, so Find and tag lookups skip it and it gets no Start until a script activates
		// it; scripts reach it through path.Arrrow.
		arrow.active = false;
		GameObject play = Make("GamePlay");
		play.AddComponent<Animations_Prefab>();
		CreateLinearPath path = play.AddComponent<CreateLinearPath>();
		play.AddComponent<GamePlayUI>();
		path.line = path.line_transparent = Line();
		// Posts stand 1.2 apart on vertical fences and 1.28 on horizontal ones; each reaches the next
		// one's centre, and the marker's box, 0.55 ahead of its post, covers up to what it meets.
		Box(path.cube_h = Prefab("Post", "not_completed"), 0.4f, 2.6f, true);
		Box(path.cube_v = Prefab("Post", "not_completed"), 2.6f, 0.4f, true);
		// Solid, unlike the posts, so the renderer draws it and solid boxes meeting it get
		// OnCollisionEnter instead of OnTriggerEnter.
		Box(path.cube = Prefab("End Post"), 0.5f, 0.5f, false);
		path.animal = Prefab("Animal", "Player");
		path.animal.transform.localScale = Vector3.one * 4;
		// The box is scaled by localScale, so 0.25 at scale 4 spans one unit.
		Box(path.animal, 0.25f, 0.25f, true);
		path.animal.AddComponent<tk2dAnimatedSprite>();
		path.animal.AddComponent<AnimalPath>().a = new[] { "Chicken", "Goose", "Turkey", "Sheep", "Pig", "Goat", "Donkey", "Cow", "Horse", "Bull" }
			.Select(animal => new tk2dSpriteAnimation { name = animal }).ToArray();
		path.caught_img = new Texture2D(80, 80) { name = "Caught" };
		path.next_level = new Texture2D(600, 300) { name = "NextLevel" };
		path.game_over = new Texture2D(740, 310) { name = "GameOver" };
		path.Arrrow = arrow;
		GameObject current = Make("Current", "Untagged", -18.13f, 6.52f);
		current.AddComponent<PathFollow>();
		Box(current, 1.1f, 1.1f, false);
		GameObject man = Make("ManAnim", "Untagged", -16.3f, 3);
		man.AddComponent<tk2dAnimatedSprite>();
		Box(man, 1, 1, true);
		// The four solid walls enclose about x -14 to 17.78 and y -10 to 10.
		Wall("Left Wall", -14, 0, 1, 21);
		Wall("Right Wall", 17.78f, 0, 1, 21);
		Wall("Top Wall", 1.89f, 10, 33, 1);
		Wall("Bottom Wall", 1.89f, -10, 33, 1);
		// Load removes every object not kept, so a Sound object is still here only if it was kept;
		// this check stops a second one being made.
		if (GameObject.FindGameObjectWithTag("Sound") == null)
			Sound();
	}

	static void Freehand()
	{
		View("Main Camera", "MainCamera");
		// Frame renders every active camera that has a target texture, so the Render Camera fills
		// this texture each frame, and the Freehand object is given the same texture object.
		RenderTexture texture = new RenderTexture(256, 256, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);
		View("Render Camera", "Untagged").camera.targetTexture = texture;
		NewBehaviourScript fence = Make("Freehand").AddComponent<NewBehaviourScript>();
		Box(fence.g = Prefab("Post"), 1, 1, false);
		fence.line = Line();
		fence.texture = texture;
		Make("Player", "Player");
	}

	static void Props()
	{
		Make("Main Camera", "MainCamera", 0, 0, -10).AddComponent<Camera>().gameObject.AddComponent<OrthographicCameraAdjustResolution>();
		GameObject clip = Make("Clip", "Untagged", -10, 5);
		// Animation.Play plays states[0], so Walk plays once over 0.5 s at speed 1.
		clip.AddComponent<Animation>().states.Add(new AnimationState { name = "Walk", length = 0.5f });
		clip.AddComponent<CustomeAnim>();
		Make("Walker", "Untagged", -10, -5).AddComponent<AnimateAnimal>().animal = new AnimationCurve(new Keyframe(0, -0.5f), new Keyframe(1, 0.5f));
		Make("Sprite", "Untagged", 5, 5).AddComponent<tk2dAnimatedSprite>().gameObject.AddComponent<RandomAnim>();
		Make("Fence Piece", "Untagged", 10, -5).AddComponent<FenceRotate>();
		Box(Make("Neighbour", "Untagged", 10.7f, -5), 0.5f, 0.5f, false);
		GameObject sweeper = Make("Sweeper", "Untagged", -2, 5);
		sweeper.transform.eulerAngles = new Vector3(0, 0, 30);
		sweeper.AddComponent<CheckCatched>();
		// Four solid 1 x 1 boxes sit two units from the sweeper: up gives (-2, 7) and left gives
		// (-4, 5).
		foreach (Vector3 side in new[] { Vector3.up, Vector3.down, Vector3.left, Vector3.right })
			Box(Make("Box", "Untagged", -2 + 2 * side.x, 5 + 2 * side.y), 1, 1, false);
		Make("Position", "Untagged", 3, -4).AddComponent<MyPos>();
		if (GameObject.FindGameObjectWithTag("Sound") == null)
			Sound();
	}

	static void Wall(string name, float x, float y, float width, float height)
	{
		GameObject wall = Make(name, "Untagged", x, y);
		wall.layer = 4;
		Box(wall, width, height, false);
	}
}
