// Stand-in for Unity's cameras, textures and immediate-mode GUI. The renderer is plain: a camera with
// a target texture fills it with one colour and draws the box of every solid collider in another.
// The GUI keeps a list of what each frame drew, its rects mapped to the screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		internal static readonly Color ground = new Color(0.3f, 0.6f, 0.2f, 1), solid = new Color(1, 1, 1, 1);
		/// <summary>
		/// New cameras default to an orthographic view 10 units each way from centre in this stub,
		/// unlike Unity's, which start in perspective.
		/// </summary>
		public Matrix4x4 projectionMatrix = Matrix4x4.Ortho(-10f * Screen.width / Screen.height, 10f * Screen.width / Screen.height, -10, 10, 0.3f, 1000);
		public RenderTexture targetTexture;
		public static Camera main => Engine.All<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		Vector3 Project(Vector3 p, float width, float height)
		{
			Vector3 v = projectionMatrix.MultiplyPoint(p - transform.position);
			return new Vector3((v.x + 1) / 2 * width, (v.y + 1) / 2 * height, p.z - transform.position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) => Project(position, Screen.width, Screen.height);
		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(
			(p.x / Screen.width * 2 - 1 - projectionMatrix[0, 3]) / projectionMatrix[0, 0],
			(p.y / Screen.height * 2 - 1 - projectionMatrix[1, 3]) / projectionMatrix[1, 1], p.z);
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f)), Vector3.forward);

		internal void Render()
		{
			RenderTexture t = targetTexture;
			Array.Fill(t.pixels, ground);
			foreach (Collider c in Engine.All<Collider>().Where(c => !c.isTrigger))
			{
				c.Box(out Vector3 min, out Vector3 max);
				Vector3 a = Project(min, t.width, t.height), b = Project(max, t.width, t.height);
				for (int y = Math.Max(0, (int)Math.Floor(a.y)); y < Math.Min(t.height, Math.Ceiling(b.y)); y++)
					for (int x = Math.Max(0, (int)Math.Floor(a.x)); x < Math.Min(t.width, Math.Ceiling(b.x)); x++)
						t.pixels[y * t.width + x] = solid;
			}
		}
	}

	public class Texture : Object
	{
		Color[] kept;
		public int width { get; }
		public int height { get; }
		internal Color[] pixels => kept ??= new Color[width * height];
		internal Texture(int width, int height) { this.width = width; this.height = height; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
		// Like Unity's, reads outside the texture are clamped to its edge.
		public Color GetPixel(int x, int y) => pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				pixels[y * width + x] = color;
		}
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < source.height; y++)
				for (int x = 0; x < source.width; x++)
					SetPixel(destX + x, destY + y, from.pixels[((int)source.y + y) * from.width + (int)source.x + x]);
		}
		/// <summary>
		/// Does nothing in this stub, because pixels are read straight from the array; Unity
		/// uploads the changed pixels to the graphics card here.
		/// </summary>
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
	}

	public enum RenderTextureFormat { ARGB32 }
	public enum RenderTextureReadWrite { Default, Linear }

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		/// <summary>
		/// Depth, format and colour-space arguments are ignored in this stub; Unity creates the
		/// texture with them.
		/// </summary>
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : base(width, height) { }
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public static GUIStyle none => new GUIStyle();
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static readonly List<(string what, Rect rect)> drawn = new List<(string, Rect)>();

		public static void DrawTexture(Rect position, Texture image) => Draw(position, image.name);
		public static void Label(Rect position, string text, GUIStyle style) => Draw(position, text);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Clicked(Draw(position, image.name));
		public static bool Button(Rect position, string text, GUIStyle style) =>
			Clicked(Draw(position, text != "" ? text : style.normal.background?.name));

		static Rect Draw(Rect r, string what)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			Rect mapped = new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
			drawn.Add((what, mapped));
			return mapped;
		}

		// True on the frame the mouse button goes up inside the rect; GUI y runs down from the top.
		static bool Clicked(Rect r)
		{
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Input.GetMouseButtonUp(0) && x >= r.x && x <= r.x + r.width && y >= r.y && y <= r.y + r.height;
		}
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) =>
			GUI.matrix = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0), Quaternion.identity, new Vector3(scale.x, scale.y, 1))
				* Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0), Quaternion.identity, Vector3.one) * GUI.matrix;
	}
}
