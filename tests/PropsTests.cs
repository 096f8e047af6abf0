/*
 * Loads the Props and CreateFence scenes and checks what their scripts do frame by frame: camera
 * projections, the render texture, clip speed, the walker, the sprite, the fence piece and the
 * logged position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PropsTests
{
	[Fact]
	public void CamerasGetFixedOrthographicViewsAndTheRenderTextureIsAHundredPixelsHigh()
	{
		Game.Begin();
		Game.Play("load Props", "wait 0.02");
		// Ortho puts 2 / (right - left) at [0, 0], so 1 / 13.3 means a half-width of 13.3. [1, 1]
		// = 0.1 means a half-height of 10.
		Assert.Equal(1 / 13.3f, Camera.main.projectionMatrix[0, 0], 5);
		Assert.Equal(0.1f, Camera.main.projectionMatrix[1, 1], 5);
		Game.Play("load CreateFence");
		Camera[] cameras = { Game.Find("Main Camera").camera, Game.Find("Render Camera").camera };
		foreach (Camera c in cameras)
			c.projectionMatrix = Matrix4x4.identity;
		Game.Play("wait 0.02");
		Assert.All(cameras, c => Assert.Equal(1 / 17.78f, c.projectionMatrix[0, 0], 5));
		Assert.Same(CreateRender.t, cameras[1].targetTexture);
		Assert.Equal((178, 100), (CreateRender.t.width, CreateRender.t.height));
	}

	[Fact]
	public void ClipSpeedAlternatesAndReplaysUntilStoppedWalkerFollowsItsCurveSpriteStartsWithinASecond()
	{
		Game.Begin();
		Game.Play("load Props", "wait 0.02");
		Animation clip = Game.Find("Clip").animation;
		Transform walker = Game.Find("Walker").transform;
		Assert.True(clip.isPlaying);
		Assert.False(Game.Find("Sprite").GetComponent<tk2dAnimatedSprite>().Playing);
		Game.Play("wait 0.1");
		Assert.Equal(1.5f, clip.states[0].speed);
		Game.Play("wait 0.1");
		Assert.Equal(0.5f, clip.states[0].speed);
		Game.Play("wait 0.9");
		Assert.True(clip.isPlaying);
		Assert.True(Game.Find("Sprite").GetComponent<tk2dAnimatedSprite>().Playing);
		Vector3 at = walker.position;
		Game.Play("wait 0.02");
		Assert.Equal(30, walker.eulerAngles.z, 3);
		// In 0.02 s the walker moves 0.1 units along its own up. This Vector3 == compares within a
		// tiny distance.
		Assert.True(walker.position - at == walker.up * 0.1f);
		Game.Find("Clip").GetComponent<CustomeAnim>().stop = true;
		Game.Play("wait 1");
		Assert.False(clip.isPlaying);
	}

	[Fact]
	public void FencePieceTurnsToFaceANeighbourWithinOneUnitAndStaysWithoutOne()
	{
		Game.Begin();
		Game.Play("load Props");
		GameObject lonely = new GameObject("Lonely Piece");
		lonely.transform.eulerAngles = new Vector3(0, 0, 45);
		lonely.AddComponent<FenceRotate>();
		Game.Play("wait 0.02");
		Assert.True(Game.Find("Fence Piece").transform.eulerAngles == new Vector3(0, 90, 0));
		Assert.True(lonely.transform.eulerAngles == new Vector3(0, 0, 45));
	}

	[Fact]
	public void PositionIsLoggedEachFrameAndTheSweeperEndsEachFrameAtItsRotation()
	{
		Game.Begin();
		Game.Play("load Props");
		string log = Game.Play("wait 0.05");
		// Three frames ran during the wait, each logging the position once.
		Assert.Equal(3, log.Split('\n').Count(line => line == "(3.0, -4.0, 0.0)"));
		Assert.Equal(30, Game.Find("Sweeper").transform.eulerAngles.z, 3);
	}
}
