// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, WaitForSeconds and [ExecuteInEditMode]. The scene is flat: no parents.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Engine.Instantiate((GameObject)original, position, rotation);
		/// <summary>
		/// Casts to GameObject, so passing a component throws in this stub, unlike Unity, which
		/// keeps the component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene, kept;
		bool isActive = true;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Add(this);
		}

		public bool active
		{
			get => isActive;
			set
			{
				// Turning an object back on sends no OnEnable in this stub, unlike Unity, which
				// sends it to the object's behaviours.
				if (isActive && !value && inScene)
					Engine.Send(this, "OnDisable");
				isActive = value;
			}
		}
		public void SetActiveRecursively(bool state) => active = state;

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (inScene)
				Engine.Send(c, "Awake");
			return c;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		public GameObject gameObject => this;
		/// <summary>
		/// A message with no receiver is ignored in this stub, whereas Unity's default logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName) => Engine.Send(this, methodName);

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.active && g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.active && g.tag == tag).ToArray();

		// A copy with copies of each component, pointing at the copy.
		internal GameObject Copy()
		{
			GameObject g = (GameObject)MemberwiseClone();
			g.components = components.Select(c => c.Clone(g)).ToList();
			g.transform = g.GetComponent<Transform>();
			return g;
		}
	}

	public class Component : Object
	{
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Collider collider => gameObject.collider;
		public AudioSource audio => gameObject.audio;
		public Camera camera => gameObject.camera;
		public Animation animation => gameObject.animation;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal virtual Component Clone(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.started = false;
			return c;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = Vector3.one;
		Vector3 euler;
		public Quaternion rotation { get => Quaternion.Euler(euler); set => eulerAngles = value.euler; }
		public Vector3 eulerAngles { get => euler; set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void RotateAround(Vector3 axis, float angle) => eulerAngles = euler + axis * angle;
		// Points the forward axis at the target.
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			eulerAngles = new Vector3(-(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)), (float)Math.Atan2(d.x, d.z), 0) * Mathf.Rad2Deg;
		}
		static float Wrap(float angle) => (angle % 360 + 360) % 360;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class ExecuteInEditMode : Attribute { }
}
