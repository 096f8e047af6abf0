// Stand-in for Unity's AudioSource and AudioClip (state only, no sound), Animation and
// AnimationState (clips timed, nothing animated) and LineRenderer (keeps its points).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		public bool paused { get; private set; }
		public void Play() => (isPlaying, paused) = (true, false);
		public void Pause() => (isPlaying, paused) = (false, isPlaying);
		public void Stop() => (isPlaying, paused) = (false, false);
	}

	public class AnimationState
	{
		public string name;
		public float length, speed = 1;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public readonly List<AnimationState> states = new List<AnimationState>();
		float played = -1;
		public bool isPlaying => played >= 0;
		// Plays the first clip once, over its length at its speed.
		public void Play() => played = 0;
		public IEnumerator GetEnumerator() => states.GetEnumerator();

		internal void Advance()
		{
			if (isPlaying && (played += Time.deltaTime * states[0].speed) >= states[0].length)
				played = -1;
		}
	}

	public class LineRenderer : Component
	{
		public List<Vector3> points = new List<Vector3>();
		public void SetVertexCount(int count)
		{
			while (points.Count < count)
				points.Add(Vector3.zero);
			points.RemoveRange(count, points.Count - count);
		}
		public void SetPosition(int index, Vector3 position) => points[index] = position;

		internal override Component Clone(GameObject owner)
		{
			LineRenderer c = (LineRenderer)base.Clone(owner);
			c.points = new List<Vector3>(points);
			return c;
		}
	}
}
