/*
 * Loads the splash scene and checks that only unset prefs get defaults, that the camera view is
 * fixed, and that the menu arrives after five seconds with the sound object kept.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void SplashWritesOnlyMissingDefaultsThenLoadsTheMenuAfterFiveSecondsKeepingTheSound()
	{
		Game.Begin();
		Game.Play("load Splash");
		Camera.main.projectionMatrix = Matrix4x4.identity;
		// The unlock count is set before the defaults are written, and it must remain 4.
		PlayerPrefs.SetInt("levelsUnlocked", 4);
		Game.Play("wait 4.9");
		Assert.Equal(1 / 17.78f, Camera.main.projectionMatrix[0, 0], 5);
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Equal(4, PlayerPrefs.GetInt("levelsUnlocked"));
		Assert.Equal("no", PlayerPrefs.GetString("mute"));
		Assert.True(PlayerPrefs.HasKey("insaneLevelsUnlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("insaneLevelsUnlocked"));
		Assert.Equal("true", PlayerPrefs.GetString("tutorialPopUpEnable"));
		Game.Play("wait 0.2");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Sound"));
	}
}
