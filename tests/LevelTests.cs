/*
 * Drives the CreateFence level through the Game helper's text commands. Each test starts a level
 * from prefs, places animals by hand, drags fences in screen pixels that Game.At converts from
 * world points, and lets game time pass with waits. It then reads posts, tags, lives, time scale,
 * prefs and what the GUI drew. The engine, the prefs and the static life count are shared, so
 * Game.Level resets them first. One test runs the built example as its own process instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Posts come back in Engine.objects order, and one test treats the posts after an earlier
	/// count as the newer fence.
	/// </summary>
	static GameObject[] Posts() => Engine.objects.Where(g => g.name == "Post").ToArray();

	[Theory]
	[InlineData("no", true)]
	[InlineData("yes", false)]
	public void LevelStartsItsAnimalsHudAndPopupThenPlaysAfterOneAndAHalfSeconds(string mute, bool music)
	{
		GameObject[] animals = Game.Level(4, 3, 1, mute, wait: 0.02f);
		Assert.Equal(3, animals.Length);
		foreach (GameObject a in animals)
		{
			Assert.InRange(a.transform.position.x, -11.1f, 14.1f);
			Assert.InRange(a.transform.position.y, -8.1f, 8.1f);
			Assert.Equal(4.8f, a.transform.localScale.x, 4);
			Assert.Equal("Sheep", a.GetComponent<tk2dAnimatedSprite>().anim.name);
		}
		Vector3 before = animals[0].transform.position;
		Game.Play("wait 0.02");
		Assert.Equal(4 / 60f, (animals[0].transform.position - before).magnitude, 4);
		Assert.True(Game.Drew("3") && Game.Drew("80"));
		Assert.Equal(music, GameObject.FindGameObjectWithTag("Sound").audio.isPlaying);
		// At 1.42 s the level is frozen with its name popup showing. By 1.52 s the popup is gone
		// and time runs at normal speed.
		Game.Play("wait 1.4");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Game.Drew(" Sheep\n Level 3"));
		Game.Play("wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Game.Drew(" Sheep\n Level 3"));
	}

	[Fact]
	public void ExampleStartsALevelWithThreeLives()
	{
		// The example runs as a separate dotnet process fed through stdin. Closing stdin ends the
		// commands, and reading all the output before WaitForExit keeps a full pipe from blocking
		// the child.
		Process example = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
			{ RedirectStandardInput = true, RedirectStandardOutput = true });
		example.StandardInput.Write("pref animal 1\npref level_num 1\nload CreateFence\nwait 2\nshow\n");
		example.StandardInput.Close();
		string output = example.StandardOutput.ReadToEnd();
		example.WaitForExit();
		Assert.Contains("gui 3 at (30, 300)", output);
	}

	[Fact]
	public void DraggedFenceSnapsToTheLongerAxisAndGrowsPostByPostUntilTheWall()
	{
		// The animal heads off at 225 degrees from the lower left, away from x = 3. The drag goes
		// 0.5 across and 2 up, so the longer axis is vertical and the arrow points at 0 degrees.
		Game.Place(Game.Level(1, 1)[0], -10, -7, 225);
		Game.Play("press " + Game.At(3, -6), "move " + Game.At(3.5f, -4));
		GameObject arrow = Game.Find("Arrow");
		Assert.True(arrow.active);
		Assert.Equal(0, arrow.transform.eulerAngles.z);
		Game.Play("release " + Game.At(3.5f, -4), "wait 0.35");
		Assert.False(arrow.active);
		Assert.InRange(Posts().Length, 3, 4);
		Assert.All(Posts().SkipLast(1), p => Assert.False(p.collider.isTrigger));
		string log = Game.Play("wait 2");
		Assert.Contains("Collided!!!!!!!!!!!!!!!!Top Wall", log);
		Assert.Equal(14, Posts().Length);
		Assert.All(Posts(), p => Assert.True(Mathf.Abs(p.transform.position.x - 3) < 1e-3f && p.tag == "completed" && !p.collider.isTrigger));
		Assert.Equal(9.6f, Posts().Max(p => p.transform.position.y), 3);
	}

	[Fact]
	public void FenceStopsWhereItsMarkerMeetsAFinishedFence()
	{
		Game.Place(Game.Level(1, 1)[0], -10, -7, 225);
		// The first fence runs up x = 3 to the top wall. The second drag goes 2 across and 0.5 up,
		// so it is laid along y = 0 and stops after 8 posts, where it meets the finished fence.
		Game.Fence(3, -6, 3, 0);
		Game.Play("wait 2.5");
		int first = Posts().Length;
		Game.Fence(-5, 0, -3, 0.5f);
		string log = Game.Play("wait 2");
		Assert.Contains("Collided!!!!!!!!!!!!!!!!Post completed", log);
		GameObject[] second = Posts().Skip(first).ToArray();
		Assert.Equal(8, second.Length);
		Assert.All(second, p => Assert.Equal(0, p.transform.position.y));
	}

	[Fact]
	public void NoFenceFromAPressLeftOfTheFieldATinyDragOrADragWhilePaused()
	{
		Game.Place(Game.Level(1, 1)[0], -10, -7, 225);
		Game.Fence(-15, 0, -15, 5);
		Game.Fence(3, 1, 3.05f, 1.05f);
		Game.Play("key Escape");
		Game.Fence(3, -6, 3, 0);
		Game.Play("wait 1");
		Assert.Empty(Posts());
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void AnimalRunsAlongItsHeadingAndTurnsOffTheWall(int insane)
	{
		// Placed at x = 14 with heading 0, the animal runs toward larger x. After 0.5 s it has
		// gone 0.75 units, or 1 unit when insane. After the wall, a normal animal faces exactly
		// 180 degrees and an insane one faces anywhere from 100 to 260.
		GameObject animal = Game.Place(Game.Level(1, 1, insane)[0], 14, 0, 0);
		Game.Play("wait 0.5");
		Assert.Equal(14 + (insane == 0 ? 0.75f : 1), animal.transform.position.x, 2);
		Game.Play("wait 2.5");
		if (insane == 0)
			Assert.Equal(180, animal.transform.eulerAngles.z, 3);
		else
			Assert.InRange(animal.transform.eulerAngles.z, 100, 260);
	}

	[Fact]
	public void AnimalTouchingAFenceBeingDrawnCostsALifeThenTheLevelReplaysOrTheGameEnds()
	{
		// Sends the animal into the side of a fence that is still being drawn up from (3, -6).
		void Hit(GameObject animal)
		{
			Game.Place(animal, -10, -7, 225);
			Game.Fence(3, -6, 3, -4);
			Game.Play("wait 0.5");
			// The fence is still growing after 0.5 s, and the animal is set 1.5 units right of it,
			// heading 180 degrees into its side.
			Game.Place(animal, 4.5f, -4, 180);
			Game.Play("wait 0.7");
		}
		Hit(Game.Level(1, 1)[0]);
		Assert.Equal(2, CreateLinearPath.life);
		Assert.Equal(0, Time.timeScale);
		Game.Play("wait 1.5");
		Assert.Empty(Posts());
		Game.Play("wait 2");
		Assert.True(Game.Drew("2"));
		// The first hit took a life, froze time, cleared the posts on replay and showed 2 lives.
		// With one life left, a second hit draws GameOver and leads to the menu, and a fresh load
		// starts again at 3 lives.
		CreateLinearPath.life = 1;
		Hit(Game.Find("Animal"));
		Assert.True(Game.Drew("GameOver"));
		Game.Play("wait 1.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Game.Play("load CreateFence", "wait 2");
		Assert.True(Game.Drew("3"));
	}

	[Fact]
	public void PennedAnimalIsMeasuredOnTheRenderedFieldTaggedFinishAndStops()
	{
		GameObject[] animals = Game.Level(1, 2);
		// The penned animal sits in the top-right corner. One fence runs up x = 12 from y = 4, the
		// other along y = 4 from x = 12.3, and together they close off the region above x = 12 and
		// y = 4.
		GameObject penned = Game.Place(animals[0], 15.5f, 7, 45);
		Game.Place(animals[1], -10, -7, 225);
		Game.Fence(12, 4, 12, 6);
		Game.Play("wait 1.5");
		Game.Fence(12.3f, 4, 14, 4);
		Game.Play("wait 2");
		Assert.Equal("Finish", penned.tag);
		Assert.Equal("Player", animals[1].tag);
		Assert.Contains(penned, CreateLinearPath.caught.Cast<GameObject>());
		Vector3 at = penned.transform.position;
		Game.Play("wait 0.5");
		Assert.Equal(at, penned.transform.position);
		Assert.True(Game.Drew("Caught"));
	}

	[Fact]
	public void AnimalInTheOpenFieldIsNotCaught()
	{
		GameObject animal = Game.Level(1, 1)[0];
		animal.SendMessage("checkCaught");
		// An open-field animal must measure over 8% of the 178 by 100 render texture, that is over
		// 1424 pixels.
		Assert.True(animal.GetComponent<AnimalPath>().pix > 0.08f * 178 * 100);
		Assert.Equal("Player", animal.tag);
	}

	[Fact]
	public void ClearedLevelReloadsAsTheNextOne()
	{
		foreach (GameObject a in Game.Level(1, 3))
			a.tag = "Finish";
		Game.Play("wait 0.1");
		Assert.Equal(4, PlayerPrefs.GetInt("level_num"));
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("Player").Length);
	}

	[Theory]
	[InlineData(3, 0, "levelsUnlocked", 3, 4, "Turkey complete!\nSheep unlocked!")]
	[InlineData(10, 0, "levelsUnlocked", 10, 11, "Bull complete!\nInsane Chicken unlocked!")]
	[InlineData(2, 1, "insaneLevelsUnlocked", 2, 3, "Insane Goose complete!\nInsane Turkey unlocked!")]
	[InlineData(3, 0, "levelsUnlocked", 5, 5, null)]
	public void TenthLevelClearedUnlocksTheNextAnimalOnceThenGoesToTheMenu(int animal, int insane, string key, int before, int after, string popup)
	{
		// Level 10 is cleared with the unlock pref preset. When the pref is already past the
		// animal, as 5 against animal 3, it stays and no popup shows. Otherwise it rises by one
		// and a popup shows for 1.8 s before the menu. The insane key exists only for animal 10 or
		// insane play, because Game.Level clears all prefs.
		GameObject[] animals = Game.Level(animal, 10, insane);
		PlayerPrefs.SetInt(key, before);
		foreach (GameObject a in animals)
			a.tag = "Finish";
		Game.Play("wait 0.1");
		Assert.Equal(after, PlayerPrefs.GetInt(key));
		Assert.Equal(animal == 10 || insane == 1, PlayerPrefs.HasKey("insaneLevelsUnlocked"));
		if (popup != null)
		{
			Assert.True(Game.Drew(popup));
			Game.Play("wait 1.8");
			Assert.Equal("CreateFence", Application.loadedLevelName);
			Game.Play("wait 0.3");
		}
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TimerCountsDownPulsesFromFiveAndCostsALifeAtZero()
	{
		Game.Level(1, 1);
		// The countdown starts at 80, so after 75 s it reads 5 and logs start vibs. 5 s later it
		// reads 0 and time freezes. A life goes, and the timer returns to 80.
		string log = Game.Play("wait 75");
		Assert.True(Game.Drew("5"));
		Assert.Contains("start vibs", log);
		Game.Play("wait 5");
		Assert.True(Game.Drew("0"));
		Assert.Equal(0, Time.timeScale);
		Game.Play("wait 1.5");
		Assert.Equal(2, CreateLinearPath.life);
		Game.Play("wait 0.1");
		Assert.True(Game.Drew("80"));
		CreateLinearPath.life = 1;
		Game.Play("wait 82");
		Assert.True(Game.Drew("GameOver"));
		Game.Play("wait 1.5");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PauseMenuFreezesPlayTogglesTheSoundPrefResumesAndGoesHome()
	{
		Game.Level(1, 1);
		AudioSource music = GameObject.FindGameObjectWithTag("Sound").audio;
		Game.Play("key Escape", "wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(music.paused);
		Assert.True(Game.Drew("GamePlayUI/ImgPopUpPause"));
		Game.Click("GUISkin/BtnSound");
		Assert.Equal("yes", PlayerPrefs.GetString("mute"));
		Assert.True(music.mute);
		Assert.True(Game.Drew("MainMenu/Images/ImgBtnSoundOff"));
		Game.Click("GUISkin/BtnSound");
		Assert.Equal("no", PlayerPrefs.GetString("mute"));
		Game.Click("GUISkin/BtnResume");
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.isPlaying && !music.mute);
		Game.Play("wait 0.5");
		Game.Click("GUISkin/BtnPause");
		Assert.Equal(0, Time.timeScale);
		Game.Play("wait 1");
		Game.Click("GUISkin/BtnHome");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialHoldsTimeUntilItsButtonThenStartsTheMusicAndTheLevelPopup()
	{
		Game.Level(1, 1, tutorial: "true");
		AudioSource music = GameObject.FindGameObjectWithTag("Sound").audio;
		Assert.Equal(0, Time.timeScale);
		Assert.True(Game.Drew("GamePlayUI/ImgTutorial"));
		Assert.False(Game.Drew("GamePlayUI/ImgLife"));
		Assert.False(music.isPlaying);
		Game.Click("GUISkin/BtnTutorial");
		Assert.Equal("false", PlayerPrefs.GetString("tutorialPopUpEnable"));
		Assert.True(music.isPlaying);
		Game.Play("wait 0.5");
		Assert.True(Game.Drew(" Chicken\n Level 1"));
		Assert.Equal(0, Time.timeScale);
		Game.Play("wait 1.1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FloodFillCountsOnlyPixelsJoinedSideBySideWithTheStartColour()
	{
		Texture2D t = new Texture2D(10, 10);
		for (int y = 0; y < 10; y++)
			t.SetPixel(4, y, Color.blue);
		t.SetPixel(9, 8, Color.blue);
		t.SetPixel(8, 9, Color.blue);
		// Left of the blue column lie 4 by 10 = 40 pixels. The second call starts on a pixel the
		// first one already made red, so it counts 0. (9, 9) has blue on both in-bounds sides,
		// which gives 1. Right of the column lie 50 pixels, less the two blue ones and (9, 9),
		// which is now red: 47.
		Assert.Equal(40, t.FloodFillArea(1, 1, Color.red));
		Assert.Equal(0, t.FloodFillArea(2, 2, Color.red));
		Assert.Equal(1, t.FloodFillArea(9, 9, Color.red));
		Assert.Equal(47, TextureExtension.FloodFillArea(t, 5, 0, Color.red));
	}
}
