/*
 * Runs one round of a fence-drawing game. Start spawns as many animal prefabs as the stored level
 * number. Update snaps each mouse press, drag and release to a horizontal or vertical segment. The
 * drawFence coroutine then lays fence pieces along it, one every 0.1 seconds. Static fields
 * (points, dir, caught, the popup flags) are shared with other scripts. Once no object tagged
 * Player remains, levelCompleted raises the stored level number and either reloads the scene or,
 * after level 10, shows a scaled "complete / unlocked" popup in OnGUI before loading MainMenu.
 */
using UnityEngine;
using System.Collections;
using System;
public class CreateLinearPath : MonoBehaviour {
	/// <summary>
	/// Holds GUI.matrix across each ScaleAroundPivot in OnGUI so the scaling applies to a single
	/// draw call.
	/// </summary>
	Matrix4x4 backup;
	/// <summary>
	/// Real time when the final popup began; OnGUI animates from the elapsed time and loads
	/// MainMenu 2 seconds later.
	/// </summary>
	public static float wholeLevelCompletedTime;
	/// <summary>
	/// Vector3.zero acts as a "no valid press" marker that Update checks before handling drag and
	/// release.
	/// </summary>
	public static Vector3 start_point;
	public static Vector3 last_point;
	public GameObject line;
	public GameObject line_transparent;
	GameObject inst_line;
	public GameObject cube_h, cube_v;
	private GUISkin ButtonsSkin=null;
	public bool draw;
	/// <summary>
	/// Object named "Current", found in Start; moved along the tip of the fence being built and
	/// parked afterwards.
	/// </summary>
	public static GameObject current;
	public GameObject animal;
	public int leval_numbr;
	private GameObject man;
	GameObject[] all_animal;
	public static int life = 3;
	/// <summary>
	/// Colliders under the press that were turned into triggers on release; wait() restores them
	/// 0.2 seconds later.
	/// </summary>
	private ArrayList touch_selected;
	public static Vector3 dir;
	/// <summary>
	/// OnGUI draws caught_img over the screen position of each object in this list.
	/// </summary>
	public static ArrayList caught;
	public Texture2D caught_img,next_level,game_over;
	public static bool next_level_anim_bool, game_over_anim_bool;
	public static bool wholeLevelCompleted;
	public GameObject Arrrow;
	/// <summary>
	/// Scale factor of the game-over popup, from 0 (collapsed at screenCenter) to 1 (full size).
	/// </summary>
	float currOffset ;
	public static float startTime;
	/// <summary>
	/// Point in the 1920x1080 GUI space that the game-over popup grows out of.
	/// </summary>
	Rect screenCenter;
	Vector3 temp_mouse_pos;
	ArrayList startList;
	public GameObject cube;
	public static Texture2D wire_frame;
	Texture2D ImgPopUpLevelClear;
	Vector2 pivotForLevelClearedPopup;
	Vector2 pivotForLabel;
	Rect currRectForLevelClearedPopUp;
	Rect currRectForLabel;
	string levelClearedName, levelUnlockedName;
	GameObject soundsPrefab;

	void OnDisable(){
		currOffset = 1;
	}
	void Start ()
	{
		soundsPrefab = GameObject.FindGameObjectWithTag("Sound");
		dir = Vector3.zero;
		ButtonsSkin = Resources.Load("GUISkin/ButtonSkin") as GUISkin;
		ImgPopUpLevelClear = Resources.Load("GamePlayUI/ImgPopUpLevelClear") as Texture2D;
		// Coordinates are in 1920x1080 space, because OnGUI scales GUI.matrix to the real screen
		// before drawing popups.
		currRectForLevelClearedPopUp = new Rect(660, 390, ImgPopUpLevelClear.width, ImgPopUpLevelClear.height);
		pivotForLevelClearedPopup = new Vector2(currRectForLevelClearedPopUp.x + currRectForLevelClearedPopUp.width * 0.45f,										currRectForLevelClearedPopUp.y + currRectForLevelClearedPopUp.height * 0.45f);
		wholeLevelCompletedTime = 0;
		wholeLevelCompleted = false;
		touch_selected = new ArrayList();
		startList = new ArrayList();
		startTime = 0;
		next_level_anim_bool = false;
		game_over_anim_bool = false;
		caught = new ArrayList();
		current = GameObject.Find("Current");
		// The level number is also the animal count: level 3 spawns 3 animals. At 0 none spawn, so
		// Update starts levelCompleted on the first frame.
		leval_numbr=PlayerPrefs.GetInt("level_num");
		all_animal = new GameObject[leval_numbr];
		man = GameObject.Find("ManAnim");
		start_point = Vector3.one;
		draw = true;
		for(int i=0;i<leval_numbr;i++)
		{
			// Random position with x in [-11, 14] and y in [-8, 8], plus a random rotation about
			// z.
			GameObject animal_obj=Instantiate(animal,new Vector3(UnityEngine.Random.Range(-11f,14f),UnityEngine.Random.Range(-8f,8f),0),Quaternion.Euler(new Vector3(0,0,UnityEngine.Random.Range(0,360))))as GameObject;
			animal_obj.GetComponent<AnimalPath>().angle=UnityEngine.Random.Range(0,360);
			all_animal[i]=animal_obj;
		}
		screenCenter = new Rect(960, 540, 100, 100);
		// Freezes time for the tutorial on level 1 of the first non-insane animal. While timeScale
		// is 0, Update does not show the arrow.
		if(PlayerPrefs.GetInt("insane") == 0 && PlayerPrefs.GetString("tutorialPopUpEnable").Equals("true") &&
			PlayerPrefs.GetInt("animal") == 1 && PlayerPrefs.GetInt("level_num") == 1){
				Time.timeScale = 0;
		}
		currRectForLabel = new Rect(680, 470, ImgPopUpLevelClear.width - 20, ImgPopUpLevelClear.height - 20);
		pivotForLabel = new Vector2(currRectForLabel.x + currRectForLabel.width * 0.45f,										currRectForLabel.y + currRectForLabel.height * 0.45f);
	}
	/// <summary>
	/// Moves the rect toward screenCenter by (1 - currOffset). For example, currOffset 0.5 on x =
	/// 591 gives 960 - 369 * 0.5 = 775.5, with width and height halved. At 1 the rect is returned
	/// unchanged.
	/// </summary>
	public Rect Popup_Anim_function(Rect rect)
	{
		return new Rect(screenCenter.x - (screenCenter.x - rect.x) * currOffset,
		                screenCenter.y - (screenCenter.y - rect.y) * currOffset,
		                rect.width * currOffset, rect.height * currOffset);
	}
	void OnGUI()
	{
		// Drawn before GUI.matrix is scaled, so these use real pixels; GUI y is flipped from
		// screen y with Screen.height - tmp.y.
		for(int i=0;i<caught.Count;i++)
		{
			GameObject g = (GameObject)caught[i];
			Vector3 tmp=Camera.main.WorldToScreenPoint(g.transform.position);
			GUI.DrawTexture(new Rect(tmp.x-40, Screen.height-tmp.y-35, caught_img.width/1.25f, caught_img.height/1.25f), caught_img);
		}
		// Maps the 1920x1080 layout to the screen. On 1280x720 both axes scale by 0.667.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, 
		                           new Vector3((1.0f * Screen.width/1920f), 1.0f*Screen.height/1080f, 1));
		if(game_over_anim_bool)
			{
				// Mathf.Lerp clamps its t, so the popup grows over 0.55 seconds of real time after
				// startTime and then stays at full size. Real time keeps it moving even when
				// timeScale is 0.
				currOffset = Mathf.Lerp(0,1, (Time.realtimeSinceStartup-startTime)/0.55f) ;
			Debug.Log("game over called");
			soundsPrefab.gameObject.audio.Stop();
			GUI.DrawTexture(Popup_Anim_function(new Rect(591
		            , 385, game_over.width	, game_over.height)),game_over);
			}
		if(wholeLevelCompleted){
			// Restoring the saved matrix after each scaled draw keeps the popup and the label
			// scaling from compounding. Both use the same curve value, taken at 1.8 times the
			// elapsed real time.
			backup = GUI.matrix;
			GUIUtility.ScaleAroundPivot(new Vector2(1 * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup - wholeLevelCompletedTime) * 1.8f),								1 * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup - wholeLevelCompletedTime) * 1.8f)),								pivotForLevelClearedPopup);
			GUI.DrawTexture(currRectForLevelClearedPopUp, ImgPopUpLevelClear);
			GUI.matrix = backup;
			backup = GUI.matrix;
			GUIUtility.ScaleAroundPivot(new Vector2(1 * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup - wholeLevelCompletedTime) * 1.8f),								1 * Animations_Prefab.sizeCurve_ZoomInOutEffect.Evaluate((Time.realtimeSinceStartup - wholeLevelCompletedTime) * 1.8f)),								pivotForLabel);
			GUI.Label(currRectForLabel, levelClearedName + " complete!\n" + levelUnlockedName + " unlocked!",ButtonsSkin.customStyles[16]);		
			GUI.matrix = backup;
			// Two real seconds after the popup starts, MainMenu is loaded.
			if(wholeLevelCompletedTime + 2 <= Time.realtimeSinceStartup){
				Debug.Log("homeScreen");
				Application.LoadLevel("MainMenu");
			}
		}
	}
	/// <summary>
	/// Maps the stored "animal" value 1..10 to display names for the popup. Other values leave both
	/// names unchanged. Insane animal 10 sets only the cleared name.
	/// </summary>
	void AnimalLevelInfo(){
		if(PlayerPrefs.GetInt("insane") == 0){
			switch(PlayerPrefs.GetInt("animal")){
			case 1: levelClearedName = "Chicken";
					levelUnlockedName = "Goose";
				break;
			case 2: levelClearedName = "Goose";
					levelUnlockedName = "Turkey";
				break;
			case 3: levelClearedName = "Turkey";
					levelUnlockedName = "Sheep";
				break;
			case 4: levelClearedName = "Sheep";
					levelUnlockedName = "Pig";
				break;
			case 5: levelClearedName = "Pig";
					levelUnlockedName = "Goat";
				break;
			case 6: levelClearedName = "Goat";
					levelUnlockedName = "Donkey";
				break;
			case 7: levelClearedName = "Donkey";
					levelUnlockedName = "Cow";
				break;
			case 8: levelClearedName = "Cow";
					levelUnlockedName = "Horse";
				break;
			case 9: levelClearedName = "Horse";
					levelUnlockedName = "Bull";
				break;
			case 10: levelClearedName = "Bull";
					 levelUnlockedName = "Insane Chicken";
				break;
			}
		}
		else{
			switch(PlayerPrefs.GetInt("animal")){
			case 1: levelClearedName = "Insane Chicken";
					levelUnlockedName = "Insane Goose";
				break;
			case 2: levelClearedName = "Insane Goose";
					levelUnlockedName = "Insane Turkey";
				break;
			case 3: levelClearedName = "Insane Turkey";
					levelUnlockedName = "Insane Sheep";
				break;
			case 4: levelClearedName = "Insane Sheep";
					levelUnlockedName = "Insane Pig";
				break;
			case 5: levelClearedName = "Insane Pig";
					levelUnlockedName = "Insane Goat";
				break;
			case 6: levelClearedName = "Insane Goat";
					levelUnlockedName = "Insane Donkey";
				break;
			case 7: levelClearedName = "Insane Donkey";
					levelUnlockedName = "Insane Cow";
				break;
			case 8: levelClearedName = "Insane Cow";
					levelUnlockedName = "Insane Horse";
				break;
			case 9: levelClearedName = "Insane Horse";
					levelUnlockedName = "Insane Bull";
				break;
			case 10: levelClearedName = "Insane Bull";
				break;
			}
		}
	}
	/// <summary>
	/// Update has already snapped s and e onto one axis. Only the sign of e - s is used: the fence
	/// runs from s toward a fixed edge, not to e. Clearing draw blocks new input until the
	/// coroutine ends.
	/// </summary>
	IEnumerator drawFence(Vector3 s, Vector3 e)
	{
		ArrayList completed = new ArrayList();
		draw = false;
		man.GetComponent<tk2dAnimatedSprite>().Play();
		int len = 0;
		inst_line = Instantiate(line_transparent, Vector3.zero, Quaternion.identity) as GameObject;
		// Equal x means a vertical drag. dir follows the drag, up or down.
		if (s.x == e.x) {
			current.name = "horizontal";
			GameObject prev = null;
			if (Mathf.Sign (e.y - s.y) < 0) {
				dir = Vector3.down;
			} else {
				dir = Vector3.up;
			}
			// Yielding a plain value waits one frame before placing pieces.
			yield return 5;
			// The piece count is ceil(|edge - s.y| * 1.82 + 1), with edge 11 going up and -9 going
			// down. For example, s.y = 0 going up gives ceil(21.02) = 22 pieces, 1.2 units apart.
			for (int i = 0; i < Mathf.CeilToInt((Mathf.Abs ((Mathf.Sign (e.y - s.y) > 0 ? 11 : -9) - s.y) )*1.82f +1); i++) {
				// Building continues only while PathFollow.allow_draw is set and neither popup
				// flag is raised. Otherwise the else branch lays one last piece and an end cube,
				// then stops.
				if (PathFollow.allow_draw && !game_over_anim_bool && !next_level_anim_bool) {
					len++;
					inst_line.GetComponent<LineRenderer> ().SetVertexCount (len);
					inst_line.GetComponent<LineRenderer> ().SetPosition (len-1, new Vector3 (s.x, s.y + i * 1.2f * Mathf.Sign(e.y-s.y), -5));
					GameObject g = Instantiate (cube_h, new Vector3 (s.x,
					                                        s.y + i * 1.2f * Mathf.Sign (e.y - s.y), 0), Quaternion.identity) as GameObject;
					// On the first piece the man's collider becomes solid and a cube is placed 0.8
					// units behind the start.
					if (i == 0) {
						man.collider.isTrigger = false;
						Instantiate (cube, new Vector3 (s.x, s.y - 0.8f * Mathf.Sign (e.y - s.y), 0), Quaternion.identity);
					}
					// Each piece is made solid once the next one exists. The newest piece keeps
					// its prefab collider state until the loop after the build.
					if (prev != null)
							prev.collider.isTrigger = false;
					prev = g;
					current.transform.position = g.transform.position;
					completed.Add (g);
					yield return new WaitForSeconds (0.1f);
					
				} else {
					len++;
				inst_line.GetComponent<LineRenderer>().SetVertexCount (len);
				inst_line.GetComponent<LineRenderer>().SetPosition (len-1, new Vector3 (s.x,
				                                                                   s.y + i * 1.4f * Mathf.Sign(e.y-s.y), -5));
				GameObject g=Instantiate (cube_h,new Vector3 (s.x,
				                s.y+i*1.2f*Mathf.Sign(e.y-s.y),0),Quaternion.identity)as GameObject;
				
				completed.Add (g);
				Instantiate (cube, new Vector3 (s.x, s.y + (i - 1) * 1.7f * Mathf.Sign (e.y - s.y), 0), Quaternion.identity);

				yield return new WaitForSeconds (0.1f);
				break;
			}
			}
			// After the build every piece is made solid and tagged "completed".
			for (int c = 0; c < completed.Count; c++) {
				GameObject g = (GameObject)completed [c];
				g.collider.isTrigger = false;
				g.tag = "completed";
			}
		}
		// Equal y means a horizontal drag. Here dir is set opposite to the drag direction.
		if (s.y == e.y) {
			current.name="vertical";
			if(Mathf.Sign(e.x-s.x)<0)
			{
				dir=Vector3.right;
			}
			else
			{
				dir=Vector3.left;
			}
			yield return 2;
			
			GameObject prev = null;

			// The piece count is ceil(|edge - s.x| * 2.5 + 1), with edge 18 going right and -17
			// going left; pieces are 1.28 units apart.
			for(int i=0;i<Mathf.CeilToInt((Mathf.Abs((Mathf.Sign(e.x-s.x)>0?18:-17)-s.x))*2.5f+1);i++)
			{
				if (PathFollow.allow_draw && !game_over_anim_bool && !next_level_anim_bool) {
			len++;
				inst_line.GetComponent<LineRenderer>().SetVertexCount (len);
				GameObject g=Instantiate (cube_v,new Vector3 (s.x+i*1.28f*Mathf.Sign(e.x-s.x),
				                s.y,0),Quaternion.identity)as GameObject;

				if (i == 0) {
					man.collider.isTrigger = false;
					Instantiate (cube, new Vector3 (s.x - 0.8f * Mathf.Sign (e.x - s.x), s.y, 0), Quaternion.identity);
				}
				if(prev!=null)
					prev.collider.isTrigger=false;
				prev=g;
					current.transform.position = g.transform.position;
				completed.Add (g);
				inst_line.GetComponent<LineRenderer>().SetPosition (len-1, new Vector3 (s.x+i*1.28f*Mathf.Sign(e.x-s.x),
				                                                                   s.y, -5));
					yield return new WaitForSeconds (0.1f);
				}
				else{
				len++;
					inst_line.GetComponent<LineRenderer>().SetVertexCount (len);
					inst_line.GetComponent<LineRenderer>().SetPosition (len-1, new Vector3 (s.x+i*1.4f*Mathf.Sign(e.x-s.x),
					                                                                        s.y, -5));
					GameObject g=Instantiate (cube_v,new Vector3 (s.x+i*1.28f*Mathf.Sign(e.x-s.x),
					                                              s.y,0),Quaternion.identity)as GameObject;
					completed.Add (g);
					Instantiate (cube, new Vector3 (s.x + (i - 1) * 1.7f * Mathf.Sign (e.x - s.x), s.y, 0), Quaternion.identity);
					yield return new WaitForSeconds (0.1f);
					break;
				}
			}
			for (int c = 0; c < completed.Count; c++) {
				GameObject g = (GameObject)completed [c];
				g.collider.isTrigger = false;
				g.tag = "completed";
			}
		}
		// Parks the current marker at a fixed spot and resets its rotation once building ends.
		current.transform.position = new Vector3 (-17.12993f, 6.523851f, 0);
		current.transform.rotation = Quaternion.identity;
		// Re-enables input in Update and stops the man's animation.
		draw = true;
		man.GetComponent<tk2dAnimatedSprite>().Stop();
		GameObject[] target_anim = GameObject.FindGameObjectsWithTag("Player");
		// Same completion check as Update, guarded by next_level_anim_bool so levelCompleted
		// starts at most once.
		if (target_anim.Length == 0 && !next_level_anim_bool) {
			next_level_anim_bool = true;
			StartCoroutine(levelCompleted());
		}
		for (int i = 0; i < target_anim.Length; i++) {
			// Each Player whose AnimalPath.con is over 85 gets checkCaught, with 0.4 seconds of
			// game time between messages.
			if (target_anim [i].GetComponent<AnimalPath> ().con > 85) {
				target_anim [i].SendMessage ("checkCaught");
				yield return new WaitForSeconds (0.4f);
			}
		}
	}
	/// <summary>
	/// Runs AnimalLevelInfo first so the popup names are ready, then waits one frame before
	/// changing PlayerPrefs.
	/// </summary>
	IEnumerator levelCompleted(){
		AnimalLevelInfo();
		yield return 0;
		PlayerPrefs.SetInt ("level_num", PlayerPrefs.GetInt ("level_num") + 1);
		Debug.Log(PlayerPrefs.GetInt ("level_num") + "current level");
		// Only level 11 ends the animal. Any lower number reloads this scene, which spawns one
		// more animal than before.
		if(PlayerPrefs.GetInt ("level_num") == 11) {
			
			if (PlayerPrefs.GetInt ("insane") == 0) {
				// The popup and unlock happen only when this animal is the furthest unlocked. For
				// example, with levelsUnlocked 3, animal 3 shows the popup and sets it to 4, while
				// replaying animal 2 goes straight to MainMenu.
				if (PlayerPrefs.GetInt ("levelsUnlocked") <= PlayerPrefs.GetInt ("animal")) {
					wholeLevelCompleted = true;
					wholeLevelCompletedTime = Time.realtimeSinceStartup;
					PlayerPrefs.SetInt (	"levelsUnlocked", PlayerPrefs.GetInt ("levelsUnlocked") + 1);
				} else {
					Application.LoadLevel ("MainMenu");
				}
			}
			if (PlayerPrefs.GetInt ("insane") == 1) {
				if (PlayerPrefs.GetInt ("insaneLevelsUnlocked") <= PlayerPrefs.GetInt ("animal")) {
					wholeLevelCompleted = true;
					wholeLevelCompletedTime = Time.realtimeSinceStartup;
					PlayerPrefs.SetInt ("insaneLevelsUnlocked", PlayerPrefs.GetInt ("insaneLevelsUnlocked") + 1);
				} else {
					Application.LoadLevel ("MainMenu");
				}
			}
			// Finishing animal 10 while insaneLevelsUnlocked is 0 sets it to 1.
			if (PlayerPrefs.GetInt ("animal") == 10&&PlayerPrefs.GetInt ("insaneLevelsUnlocked") == 0) {
				PlayerPrefs.SetInt ("insaneLevelsUnlocked", 1);
			}
		} else {
			Application.LoadLevel (Application.loadedLevel);
		}
	}
	/// <summary>
	/// Runs 0.2 seconds after every release, whether or not a fence was started.
	/// </summary>
	IEnumerator wait()
	{
		yield return new WaitForSeconds(0.2f);
		if(touch_selected.Count>0)
		{
			for(int i=0;i<touch_selected.Count;i++)
			{
				GameObject g=touch_selected[i]as GameObject;
				g.collider.isTrigger=false;
			}
			touch_selected.Clear();
		}
	}
	void Update ()
	{
		// Checked every frame, so the level ends as soon as the last Player object is gone, even
		// between fences.
		GameObject[] target_anim = GameObject.FindGameObjectsWithTag("Player");
		if (target_anim.Length == 0 && !next_level_anim_bool) {
			next_level_anim_bool = true;
			StartCoroutine(levelCompleted());
		}
		// Input is ignored while drawFence is building (draw is false).
		if(draw)
		{
			if(Input.GetMouseButtonDown(0))
			{
				// The press position is kept in screen space for the sphere cast on release.
				temp_mouse_pos=Input.mousePosition;
				PathFollow.allow_draw=true;
				start_point=Camera.main.ScreenToWorldPoint(Input.mousePosition);
				start_point=new Vector3(start_point.x,start_point.y,0);
				// A press at x <= -14.5 sets the zero marker, so the drag and release branches
				// skip it.
				if(start_point.x > -14.5f){
					start_point=new Vector3(start_point.x,start_point.y,0);
				}
				else{
					start_point = Vector3.zero;
				}
				Arrrow.transform.position = new Vector3(start_point.x, start_point.y, -7);
			}
			if(Input.GetMouseButton(0)&&start_point!=Vector3.zero)
			{
				if(!Arrrow.active && Time.timeScale != 0){
					Arrrow.SetActiveRecursively(true);
				}
				Vector3 drag_point=Camera.main.ScreenToWorldPoint(Input.mousePosition);
				drag_point=new Vector3(drag_point.x,drag_point.y,0);
				// The dominant axis wins. A drag of (3, 1) from the start is treated as horizontal
				// to the right, and the arrow is rotated -90.
				if(Mathf.Abs(drag_point.x-start_point.x)>Mathf.Abs(drag_point.y-start_point.y)){
					drag_point=new Vector3(drag_point.x,start_point.y,0);
					if(drag_point.x>start_point.x){
						Arrrow.transform.eulerAngles = new Vector3(0,0, -90);
					}else{
						Arrrow.transform.eulerAngles = new Vector3(0,0, 90);
					}
				}else{
					drag_point=new Vector3(start_point.x,drag_point.y,0);
					if(drag_point.y>start_point.y){
						Arrrow.transform.eulerAngles = new Vector3(0,0, 0);
					}else{
						Arrrow.transform.eulerAngles = new Vector3(0,0, 180);
					}
				}
				if(drag_point.x < -14 ){
					drag_point = new Vector3(-14, start_point.y, 0);
				}
			}
			if(Input.GetMouseButtonUp(0)&&start_point!=Vector3.zero)
			{
				Arrrow.SetActiveRecursively(false);
				last_point=Camera.main.ScreenToWorldPoint(Input.mousePosition);
				last_point=new Vector3(last_point.x,last_point.y,0);
				if(Mathf.Abs(last_point.x-start_point.x)>Mathf.Abs(last_point.y-start_point.y)){
					last_point=new Vector3(last_point.x,start_point.y,0);
				}else{
					last_point=new Vector3(start_point.x,last_point.y,0);
				}
				// The end point is clamped so it never lies left of x = -14.
				if(last_point.x <= -14 ){
					last_point = new Vector3(-14, start_point.y, 0);
				}
				current.transform.position=start_point;
				if (start_point != Vector3.zero && last_point != Vector3.zero) {
					
						// Releases within 0.08 units, or while GamePlayUI on this object reports
						// paused, only park the current marker.
						if ((start_point - last_point).magnitude > 0.08f && !this.GetComponent<GamePlayUI>().isPaused) {
							StartCoroutine (drawFence (start_point, last_point));
							Ray r = Camera.main.ScreenPointToRay (temp_mouse_pos);
							// Sphere cast of radius 0.7 and length 10 from the press. Every hit
							// outside layer 4 becomes a trigger for 0.2 seconds; wait() restores
							// it.
							RaycastHit[] hits = Physics.SphereCastAll (r, 0.7f, 10);
							for (int i = 0; i < hits.Length; i++) {
							if (hits [i].collider.gameObject.layer != 4) {
									hits [i].collider.isTrigger = true;
									touch_selected.Add (hits [i].collider.gameObject);
								}
							}
						}else {
						current.transform.position = new Vector3 (-15.12993f, 6.523851f, 0);
						}
				}
				// The man is rotated 90 degrees for horizontal segments and 0 for vertical ones.
				if(Mathf.Abs(last_point.x-start_point.x)>Mathf.Abs(last_point.y-start_point.y)){
					man.transform.eulerAngles = new Vector3(0,0, 90);
				}else{
					man.transform.eulerAngles = new Vector3(0,0, 0);
				}
				StartCoroutine(wait());
				// Resets both points to the marker so no drag or release is handled until the next
				// valid press.
				start_point=Vector3.zero;
				last_point=Vector3.zero;
			}
		}
	}
}
