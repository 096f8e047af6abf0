using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FreehandTests
{
	[Theory]
	[InlineData(0, 0, "true.....")]
	[InlineData(8, 4, "false.....")]
	public void ClosedStrokeBecomesPostsAndLogsWhetherThePlayerIsPennedIn(float x, float y, string verdict)
	{
		// A square of side 4 round (x, y), a point every half unit, back to its start.
		List<Vector3> stroke = new List<Vector3>();
		for (int side = 0; side < 4; side++)
			for (int i = 0; i < 8; i++)
				stroke.Add(new Vector3(x, y, 0) + Quaternion.Euler(new Vector3(0, 0, 90 * side)) * new Vector3(-2 + i * 0.5f, -2, 0));
		stroke.Add(stroke[0]);
		Game.Begin();
		Game.Play("load Freehand", "wait 0.1", "press " + Game.At(stroke[0].x, stroke[0].y));
		Game.Play(stroke.Skip(1).Select(p => "move " + Game.At(p.x, p.y)).ToArray());
		// A press while the posts still go up, held past them, adds nothing to the stroke.
		string log = Game.Play("release " + Game.At(x - 2, y - 2), "press " + Game.At(x, y), "wait 3", "move " + Game.At(x + 4, y), "release " + Game.At(x + 4, y), "wait 1");
		Assert.EndsWith(verdict + "\n", log);
		// A tap with no move makes no fence and throws nothing.
		Assert.DoesNotContain("Exception", Game.Play("press " + Game.At(x, y), "release " + Game.At(x, y), "wait 1"));
		Vector3[] posts = Engine.objects.Where(g => g.name == "Post").Select(g => g.transform.position).ToArray();
		Assert.All(posts, p => Assert.Contains(stroke, s => (s - p).magnitude < 0.01f));
		Assert.All(posts.Skip(1).Zip(posts), pair => Assert.True((pair.First - pair.Second).sqrMagnitude > 0.2f));
		List<Vector3> line = Game.Find("Line").GetComponent<LineRenderer>().points;
		Assert.Equal(posts, line);
		Assert.True((line[line.Count - 2] - stroke[0]).magnitude < 0.01f);
	}

	[Fact]
	public void InterpolateTakesEachTripletAndWrapsTheLastRoundToTheStart()
	{
		Vector3 a = Vector3.zero, b = Vector3.right, c = Vector3.up, d = Vector3.one;
		BezierPath path = new BezierPath();
		path.Interpolate(new List<Vector3> { a, b, c, d }, 1f);
		Assert.Equal(new[] { a, b, c, b, c, d, c, a, b }, path.GetDrawingPoints0());
	}
}
