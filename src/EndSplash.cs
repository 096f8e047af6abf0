/*
 * Splash scene setup: keeps the screen awake, sets up social plugins, seeds saved-setting
 * defaults, then loads the main menu after five seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndSplash : MonoBehaviour 
{
	void Start() 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;			
		FacebookAndroid.init (true);
		TwitterAndroid.init ("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
		// Resets time scale to 1 so the splash wait runs at real speed.
		Time.timeScale = 1;
		// Defaults are written only when a key is absent, so existing progress survives.
		if(PlayerPrefs.HasKey("mute") == false) PlayerPrefs.SetString("mute", "no");
		if(PlayerPrefs.HasKey("levelsUnlocked") == false) PlayerPrefs.SetInt ("levelsUnlocked",1);
		if(PlayerPrefs.HasKey("insaneLevelsUnlocked") == false) PlayerPrefs.SetInt ("insaneLevelsUnlocked",0);
		
		if(PlayerPrefs.HasKey("tutorialPopUpEnable") == false) PlayerPrefs.SetString("tutorialPopUpEnable", "true");
		Application.backgroundLoadingPriority = ThreadPriority.High;
		// Width 35.56 by height 20 gives a 16:9 view.
		GetComponent<Camera>().projectionMatrix = Matrix4x4.Ortho(-17.78f, 17.78f, -10, 10, 0.3f, 1000f);

		StartCoroutine (LoadMainScene());
	}


	IEnumerator LoadMainScene()
	{
		print("ahiya");
		yield return new WaitForSeconds(5f);
		print("ahiya 1");
		Application.LoadLevelAsync("MainMenu");
	}
	void OnGUI ()
	{ 
	}
}
