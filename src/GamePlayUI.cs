/*
 * Runs the in-level HUD for a timed round. Start loads textures and a button skin from Resources,
 * starts a countdown coroutine, and decides whether the round opens on the tutorial or on the
 * level-up popup. OnGUI draws the life and timer icons, the pause button and the popups in a
 * 1920x1080 design space. The game is frozen by setting Time.timeScale to 0, so every animation is
 * timed with Time.realtimeSinceStartup. Life count and the game-over and next-level flags are
 * static members shared with CreateLinearPath. When the timer runs out, Update waits 1.5 real
 * seconds before GameOver reloads the level or returns to MainMenu.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// With this attribute Unity also calls these callbacks, including OnGUI, in the editor outside
/// play mode.
/// </summary>
[ExecuteInEditMode]
public class GamePlayUI : MonoBehaviour
{
	/// <summary>
	/// Mirrors the "mute" preference and is flipped by the sound button on the pause popup.
	/// </summary>
	private bool soundOn = false ;
	private AudioClip gamePlaySound;
	private GameObject soundsPrefab;
	/// <summary>
	/// Real time at which the pause began; the pause popup's zoom animation is measured from it.
	/// </summary>
	private float pauseStarted = 0;
	private GUISkin ButtonsSkin;
	/// <summary>
	/// Set to true on pause and cleared 0.2 s after Play by delayPlay; while it is true the pause
	/// button is not drawn.
	/// </summary>
	public bool isPaused = false ;
	
	private Texture2D ImgPopUpLevelClear;
	private Texture2D ImgPopUpPause;
	private Texture2D ImgTutorial;
	private Texture2D ImgLife;
	private Texture2D ImgTimer;
	private Texture2D tempPauseBtnTexture;
	/// <summary>
	/// Seconds left in the round. It starts at 80 and counter lowers it once per scaled second.
	/// </summary>
	private int timer;
	/// <summary>
	/// Real time at which the timer reached zero; Update adds 1.5 s to it before calling GameOver.
	/// </summary>
	private float stopForAWhile = 0;
	
	public static float heartAnimStartTime = 0;
	private Rect currRectForHeart; 
	private Rect currRectForTimer;
	private Rect currRectForLevelClearedPopUp;
	
	private Vector2 pivotRectForHeart;
	private Vector2 pivotRectForTimer;
	private Vector2 pivotForLevelClearedPopup;

	public static bool heartAnimStart = false; 
	public static bool clockAnimStart = false ; 
	private bool stopForAWhileBool = false;
	
	/// <summary>
	/// Stores GUI.matrix so that each ScaleAroundPivot affects only the one element drawn after it.
	/// </summary>
	private Matrix4x4 backup;	
	private bool startTimerAnim = false ; 
	private float startTimeTimerAnim= 0 ;
	
	//popup
	private Texture2D ImgLevelUpPopUP;
	private Texture2D ImgBtnSoundOff;
	public static bool levelUPPopUp = false;
	public static float startTimeLevelUPPopUp = 0;
	private Rect currRectForLevelUP;
	
	private Rect currRectForPauseBg;	
	/// <summary>
	/// Every pivot sits 45% across and 45% down its rect, just off the centre, and is the point the
	/// element grows from.
	/// </summary>
	private Vector2 pivotForLevelUp;
	private Vector2 pivotForPauseBG;
	
	private Rect currRectForHomeBtn;
	private Rect currRectForPlayBtn;
	private Rect currRectForSoundBtn;
	
	private Vector2 pivotForHomeBtn;
	private Vector2 pivotForPlayBtn;
	private Vector2 pivotForSoundBtn;

	/// <summary>
	/// Centre of the 1920x1080 design space, which is also the target Popup_Anim_function pulls
	/// rects toward.
	/// </summary>
	private Rect screenCenter = new Rect(960 , 540 , 100 , 100);
	
	private float currOffset; 
	
	private string animalLevelName=string.Empty;
	
	void Start () 
	{
		ImgBtnSoundOff = Resources.Load("MainMenu/Images/ImgBtnSoundOff") as Texture2D;
		
		soundsPrefab = GameObject.FindGameObjectWithTag("Sound");
		gamePlaySound = Resources.Load("Sounds/SoundGamePlay") as AudioClip;
		pauseStarted = 0;
		isPaused = false ; 
		animalLevelName = string.Empty;
		ImgLevelUpPopUP=Resources.Load("GamePlayUI/ImgLevelUpPopUP") as Texture2D;
		
		levelUPPopUp = false;
		// The position is in design pixels and the size is the texture's own, so the popup is
		// never stretched.
		currRectForLevelUP = new Rect(843 , 478, ImgLevelUpPopUP.width , ImgLevelUpPopUP.height);

		pivotForLevelUp = new Vector2(currRectForLevelUP.x + currRectForLevelUP.width * 0.45f , currRectForLevelUP.y + currRectForLevelUP.height * 0.45f);
		
		startTimeTimerAnim = 0 ;
		startTimerAnim = false ; 
		
		heartAnimStart = false;
		clockAnimStart = false ; 
		
		stopForAWhileBool = false ; 
		stopForAWhile = 0;
		
		// Time.timeScale carries over between scenes, and GameOver reloads while it is still 0, so
		// it is reset here.
		Time.timeScale = 1 ;
		
		heartAnimStartTime = 0;
		heartAnimStart = false; 
		
		clockAnimStart = false ; 
		
		ImgPopUpPause = Resources.Load("GamePlayUI/ImgPopUpPause") as Texture2D;
		
		ImgTutorial = Resources.Load("GamePlayUI/ImgTutorial") as Texture2D;
		
		ButtonsSkin = Resources.Load("GUISkin/ButtonSkin") as GUISkin ;
		
		ImgLife = Resources.Load("GamePlayUI/ImgLife") as Texture2D ;
		ImgTimer = Resources.Load("GamePlayUI/ImgTimer") as Texture2D ;
		
		
		ImgPopUpLevelClear = Resources.Load("GamePlayUI/ImgPopUpLevelClear") as Texture2D ;
		
		timer = 80;
		
		// counter waits with WaitForSeconds, which runs on scaled time, so the countdown stops
		// whenever timeScale is 0.
		StartCoroutine(counter()) ;
		
		tempPauseBtnTexture = ButtonsSkin.customStyles[9].normal.background;
		
		currRectForHeart = new Rect(-4, 260, ImgLife.width, ImgLife.height);
		pivotRectForHeart = new Vector2(currRectForHeart.x + currRectForHeart.width * 0.45f , currRectForHeart.y + currRectForHeart.height * 0.45f);
		currRectForTimer  = new Rect(-3 , 460, ImgTimer.width , ImgTimer.height);
		pivotRectForTimer = new Vector2(currRectForTimer.x + currRectForTimer.width * 0.45f , currRectForTimer.y + currRectForTimer.height * 0.45f);
		
		// On the tutorial case (non-insane, tutorial on, animal 1, level 1) the game only freezes;
		// music and the level-up popup wait for the tutorial button in OnGUI. In every other case
		// the popup starts at once and OnGUI unfreezes 1.5 s later.
		if(PlayerPrefs.GetInt("insane") == 0 && PlayerPrefs.GetString("tutorialPopUpEnable") == "true" && PlayerPrefs.GetInt("animal") == 1 && PlayerPrefs.GetInt("level_num") == 1)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 0;
			levelUPPopUp = true ;
			startTimeLevelUPPopUp = Time.realtimeSinceStartup;
			
			if(PlayerPrefs.GetString("mute") == "no")
			{
				// Music is started only when the mute preference is exactly "no". The clip is
				// swapped only in the scene named CreateFence.
				soundsPrefab.gameObject.audio.loop = false;
				soundOn = true ;
				if(Application.loadedLevelName == "CreateFence")
				{
					soundsPrefab.gameObject.audio.clip = gamePlaySound;
				}
			soundsPrefab.gameObject.audio.Play();
			}
			else
			{
				soundOn = false;
				soundsPrefab.gameObject.audio.Stop();
			}
		}
		
		AnimalLevelName();
		//popup Pause
		currRectForPauseBg  = new Rect(780,390,ImgPopUpPause.width + 10,ImgPopUpPause.height);
		pivotForPauseBG = new Vector2(currRectForPauseBg.x + currRectForPauseBg.width * 0.45f,currRectForPauseBg.y + currRectForPauseBg.height * 0.45f);
		
		currRectForHomeBtn = new Rect(1070 , 520 , ButtonsSkin.customStyles[14].normal.background.width , ButtonsSkin.customStyles[14].normal.background.height);
		pivotForHomeBtn = new Vector2(currRectForHomeBtn.x + currRectForHomeBtn.width * 0.45f , currRectForHomeBtn.y + currRectForHomeBtn.height * 0.45f);

		currRectForPlayBtn = new Rect(800 , 520 , ButtonsSkin.customStyles[15].normal.background.width , ButtonsSkin.customStyles[15].normal.background.height);
		pivotForPlayBtn = new Vector2(currRectForPlayBtn.x + currRectForPlayBtn.width * 0.45f , currRectForPlayBtn.y + currRectForPlayBtn.height * 0.45f);

		// The sound button is 20 px smaller than its style texture. The sound-off overlay in OnGUI
		// uses the same offset so that it covers the button exactly.
		currRectForSoundBtn = new Rect(925 , 510 , ButtonsSkin.customStyles[1].normal.background.width -20 , ButtonsSkin.customStyles[1].normal.background.height -20);
		pivotForSoundBtn = new Vector2(currRectForSoundBtn.x + currRectForSoundBtn.width * 0.45f , currRectForSoundBtn.y + currRectForSoundBtn.height * 0.45f);
		
		
		// Clears any mute left on the audio source; whether music is heard depends on the Play or
		// Stop call above.
		soundsPrefab.gameObject.audio.mute = false;
	}
	
	
	/// <summary>
	/// Turns the "animal" preference (1 to 10) into the name shown on the level-up popup. Any other
	/// value leaves the empty string set in Start.
	/// </summary>
	void AnimalLevelName()
	{
		switch (PlayerPrefs.GetInt("animal"))
		{
			case 1:
				animalLevelName = "Chicken";
				break;
			case 2:
				animalLevelName = "Goose";				
				break;
			case 3:
				animalLevelName = "Turkey";				
				break;
			case 4:
				animalLevelName = "Sheep";				
				break;
			case 5:
				animalLevelName = "Pig";				
				break;
			case 6:
				animalLevelName = "Goat";				
				break;
			case 7:
				animalLevelName = "Donkey";				
				break;
			case 8:
				animalLevelName = "Cow";				
				break;
			case 9:
				animalLevelName = "Horse";				
				break;
			case 10:
				animalLevelName = "Bull";				
				break;
		}
	}
	
	/// <summary>
	/// Scales a rect toward screenCenter by currOffset. At 1 the rect is returned unchanged. At 0.5
	/// a rect at x 0 and width 200 becomes x 960 - 960*0.5 = 480 and width 100.
	/// </summary>
	public Rect Popup_Anim_function(Rect rect)
	{
		return new Rect(
        screenCenter.x - ((screenCenter.x - rect.x) * currOffset),
        screenCenter.y - ((screenCenter.y - rect.y) * currOffset),
        rect.width * currOffset,
        rect.height * currOffset);
	}
	
	/// <summary>
	/// Uses up a life and stops the music. At zero or fewer lives it loads MainMenu; otherwise it
	/// reloads the current scene, which runs Start again and resets the timer to 80.
	/// </summary>
	void GameOver()
	{
		soundsPrefab.gameObject.audio.Stop();
		CreateLinearPath.life--;
			if(CreateLinearPath.life <= 0)
			{
				Application.LoadLevelAsync("MainMenu");
			}
			else 
			{
				Debug.Log("after delay");
				Application.LoadLevelAsync(Application.loadedLevel);
			}
	}
	
	/// <summary>
	/// Each run waits one second, does one tick and then starts a fresh copy of itself. The timer
	/// holds while the game-over or next-level animation is running.
	/// </summary>
	IEnumerator counter()
	{
		yield return new WaitForSeconds(1);
		if(!(CreateLinearPath.game_over_anim_bool) && !(CreateLinearPath.next_level_anim_bool))
		{
			timer--;
		}
		// At 5 seconds left the timer icon starts to pulse in OnGUI.
		if(timer == 5)
		{
			Debug.Log("timer is 5");
			startTimerAnim = true;
			startTimeTimerAnim = Time.realtimeSinceStartup;
		}
		if(timer == 0 && !(CreateLinearPath.game_over_anim_bool) && !(CreateLinearPath.next_level_anim_bool))
		{
			heartAnimStart = true;
			heartAnimStartTime = Time.realtimeSinceStartup;
			stopForAWhile = Time.realtimeSinceStartup;
			stopForAWhileBool = true;
			// A timeout on the last life also starts CreateLinearPath's game-over animation;
			// otherwise only the heart pulses before the reload.
			if(CreateLinearPath.life <= 1 )
			{
				Debug.Log("out of time mate");
				
				CreateLinearPath.game_over_anim_bool = true ; 
				CreateLinearPath.startTime = Time.realtimeSinceStartup;

			}
			Time.timeScale = 0;
			
		}
		StartCoroutine(counter()) ;
	}
	
	/// <summary>
	/// Uses real time because timeScale is 0 whenever this logic matters.
	/// </summary>
	void Update()
	{
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored while time is already frozen, such as during the tutorial, the
			// level-up popup or a timeout.
			if(Time.timeScale != 0)
			{
				isPaused = true;
				Time.timeScale = 0;
				soundsPrefab.gameObject.audio.Pause();
				pauseStarted = Time.realtimeSinceStartup;
			}
		}
		// Example: the timer hits zero at real time 100.0, so GameOver runs on the first frame at
		// or after 101.5. The bool makes it run only once per timeout.
		if(stopForAWhile + 1.5f <= Time.realtimeSinceStartup)
		{
			if(stopForAWhileBool)
			{
				Debug.Log("condition");
				stopForAWhileBool = false;
				GameOver();
			}
		}
	}
	
	void OnGUI()
	{
		
		// Maps the 1920x1080 layout onto the real screen. On 1280x720 the scale is about 0.667, so
		// x 960 is drawn at 640.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1920f, Screen.height / 1080f, 1));
		
		screenCenter = new Rect(960 , 540, 100 , 100 );
		 
		// While the tutorial flag stays "true" for animal 1 in non-insane mode, only the tutorial
		// is drawn and the whole HUD below is skipped.
		if(PlayerPrefs.GetInt("insane") == 0 && PlayerPrefs.GetString("tutorialPopUpEnable") == "true" && PlayerPrefs.GetInt("animal") == 1)
		{
			GUI.DrawTexture(new Rect(400,100,ImgTutorial.width,ImgTutorial.height),ImgTutorial);
			if(GUI.Button(new Rect(910,760,ButtonsSkin.customStyles[12].normal.background.width + 25,ButtonsSkin.customStyles[12].normal.background.height + 25),string.Empty,ButtonsSkin.customStyles[12]))
			{
				// Writing "false" sends the next OnGUI pass into the HUD branch. The level-up
				// popup started below then restores timeScale after 1.5 s.
				PlayerPrefs.SetString("tutorialPopUpEnable","false");
				
				if(PlayerPrefs.GetString("mute") == "no")
				{
				soundsPrefab.gameObject.audio.loop = false;
				soundOn = true;
					if(Application.loadedLevelName == "CreateFence")
					{
						soundsPrefab.gameObject.audio.clip = gamePlaySound;
					}
					soundsPrefab.gameObject.audio.Play();
				}
				else
				{
					soundOn = false;
					soundsPrefab.gameObject.audio.Stop();
				}
			
				levelUPPopUp = true ;
				startTimeLevelUPPopUp = Time.realtimeSinceStartup;
			}
		}
		else
		{
		
		// The popup appears 0.2 s after its start time, and the curve is sampled 1.8 times faster
		// than real time. For example, 0.5 s after the start it is sampled at (0.5 - 0.2) * 1.8 =
		// 0.54. timeScale is forced to 0 on every frame while the popup shows.
		if(levelUPPopUp && startTimeLevelUPPopUp + 0.2f <= Time.realtimeSinceStartup)
		{
			Time.timeScale = 0;
			backup = GUI.matrix;
			GUIUtility.ScaleAroundPivot(new Vector2(1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup - (startTimeLevelUPPopUp + 0.2f)) * 1.8f),
                                                                         1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup  - (startTimeLevelUPPopUp + 0.2f)) * 1.8f)),
                                        pivotForLevelUp);
            		                          
             GUI.DrawTexture(currRectForLevelUP,ImgLevelUpPopUP);
             
             GUI.Label(new Rect(930,515,50,50)," " +animalLevelName+ "\n Level " + PlayerPrefs.GetInt("level_num"),ButtonsSkin.customStyles[13]);
             GUI.matrix = backup;
		}
		// After 1.5 s the popup closes and game time resumes, so it is visible for 1.3 s.
		if(levelUPPopUp && startTimeLevelUPPopUp + 1.5f <= Time.realtimeSinceStartup)
		{
			levelUPPopUp = false;
			Time.timeScale = 1 ;
		}
		//heart logic
		if(heartAnimStart)
		{
			backup = GUI.matrix;
            GUIUtility.ScaleAroundPivot(new Vector2(	1f * Animations_Prefab.sizeCurve.Evaluate((Time.realtimeSinceStartup - (heartAnimStartTime)) * 1.3f),
                                                                               1f * Animations_Prefab.sizeCurve.Evaluate((Time.realtimeSinceStartup- (heartAnimStartTime)) * 1.3f)),
                                                                                pivotRectForHeart);
            GUI.DrawTexture(currRectForHeart , ImgLife);
            GUI.matrix = backup;
		}
		else
		{
			GUI.DrawTexture(currRectForHeart,ImgLife);
		}
		
		//timer
		if(startTimerAnim)
		{
			Debug.Log("start vibs");
			backup = GUI.matrix;
            GUIUtility.ScaleAroundPivot(new Vector2(	1f * Animations_Prefab.sizeCurve.Evaluate((Time.realtimeSinceStartup - (startTimeTimerAnim)) * 1.3f),
                                                                               1f * Animations_Prefab.sizeCurve.Evaluate((Time.realtimeSinceStartup- (startTimeTimerAnim)) * 1.3f)),
                                                                                pivotRectForTimer);
            GUI.DrawTexture(currRectForTimer , ImgTimer);
            GUI.matrix = backup;
		}
		else
		{
			GUI.DrawTexture(currRectForTimer,ImgTimer);
		}
		
		
		
		// The !isPaused test comes first, so the button is not even drawn while paused. The
		// timeScale test stops the player pausing during popups or a timeout.
		if(!isPaused && GUI.Button(new Rect(-9,660,tempPauseBtnTexture.width,tempPauseBtnTexture.height),tempPauseBtnTexture,GUIStyle.none))
		{
			if(Time.timeScale != 0)
			{
				isPaused = true;
				Time.timeScale = 0;
				soundsPrefab.gameObject.audio.Pause();
				pauseStarted = Time.realtimeSinceStartup;
			}
		}
		// The backdrop and each control are scaled around their own pivots with the same curve and
		// start time, so the whole popup zooms in together.
		if(isPaused)
		{
			backup = GUI.matrix;
            GUIUtility.ScaleAroundPivot(new Vector2(1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup - pauseStarted) * 1.8f),
                                                                         1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup  - pauseStarted) * 1.8f)),
                                        pivotForPauseBG);
            		                          
            GUI.DrawTexture(currRectForPauseBg,ImgPopUpPause);
            GUI.matrix = backup;
            
            backup = GUI.matrix;
            GUIUtility.ScaleAroundPivot(new Vector2(1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup - pauseStarted) * 1.8f),
                                                                         1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup  - pauseStarted) * 1.8f)),
                                        pivotForHomeBtn);
            if(GUI.Button(currRectForHomeBtn,string.Empty,ButtonsSkin.customStyles[14]))
			{
				Application.LoadLevelAsync("MainMenu");
			}
			GUI.matrix = backup;
			
			backup = GUI.matrix;
            GUIUtility.ScaleAroundPivot(new Vector2(1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup - pauseStarted) * 1.8f),
                                                                         1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup  - pauseStarted) * 1.8f)),
                                        pivotForSoundBtn);
			
			// Muting writes "yes" and mutes the source at once. Unmuting only writes "no"; the
			// source is unmuted when Play is pressed.
			if(GUI.Button(currRectForSoundBtn , string.Empty , ButtonsSkin.customStyles[1]))
			{
				if(soundOn)
				{
					soundOn = false;
					PlayerPrefs.SetString("mute","yes");
					soundsPrefab.gameObject.audio.mute = true;
				}
				else
				{
					soundOn = true ;
					PlayerPrefs.SetString("mute","no");
				}
			}
			GUI.matrix = backup;
			
			backup = GUI.matrix;
            GUIUtility.ScaleAroundPivot(new Vector2(1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup - pauseStarted) * 1.8f),
                                                                         1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup  - pauseStarted) * 1.8f)),
                                        pivotForPlayBtn);
			// Game time resumes at once, but isPaused clears only after delayPlay's 0.2 s, so the
			// popup stays on screen and the pause button stays hidden until then.
			if(GUI.Button(currRectForPlayBtn,
											   string.Empty,
											   ButtonsSkin.customStyles[15]))
			{
					Time.timeScale = 1 ;
					StartCoroutine(delayPlay());
					// With the preference "no", a stopped source is unmuted if needed and played.
					// With any other value the source is played but muted.
					if(PlayerPrefs.GetString("mute") == "no")
					{
						if(!soundsPrefab.gameObject.audio.isPlaying)
						{
							if(soundsPrefab.gameObject.audio.mute)
							{
								soundsPrefab.gameObject.audio.mute = false;
								soundsPrefab.gameObject.audio.Play();
							}
							else
							{
								soundsPrefab.gameObject.audio.Play();
							}
						}
					}
					else
					{
						soundsPrefab.gameObject.audio.mute = true;
						soundsPrefab.gameObject.audio.Play();
					}
			}
			GUI.matrix =backup;
			
			backup = GUI.matrix;
            GUIUtility.ScaleAroundPivot(new Vector2(1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup - pauseStarted) * 1.8f),
                                                                         1f * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup  - pauseStarted) * 1.8f)),
                                        pivotForSoundBtn);
			// Draws the sound-off icon over the sound button, with the same rect and pivot, while
			// the preference is "yes".
			if(PlayerPrefs.GetString("mute") == "yes")
			{
					GUI.DrawTexture(new Rect(925,510,ImgBtnSoundOff.width - 20,ImgBtnSoundOff.height - 20) , ImgBtnSoundOff);
			}
			GUI.matrix = backup;
			
		}
		
		// Lives and seconds left are drawn on every HUD pass, paused or not, but not while the
		// tutorial is showing.
		GUI.Label(new Rect(30,300,100,100),CreateLinearPath.life + string.Empty,ButtonsSkin.customStyles[10]);
		GUI.Label(new Rect(30,500,100,100),timer + string.Empty,ButtonsSkin.customStyles[10]);
		
		}		
	}
	
	/// <summary>
	/// Runs on scaled time, which Play has just set to 1, so the 0.2 s delay does elapse.
	/// </summary>
	IEnumerator delayPlay()
		{
			yield return new WaitForSeconds(.2f);
			isPaused = false;
		}
}
