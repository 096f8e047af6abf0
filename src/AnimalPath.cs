/*
 * Drives one animal sprite that runs along its facing direction and bounces off nearby walls.
 * Start reads the saved animal level and insane flag to set size, speed and animation. Update
 * moves the sprite and sphere-casts along the four world axes to find the nearest wall. It then
 * either reflects the heading or, on a wall tagged not_completed, takes a life, freezes time and
 * reloads after a real-time delay. checkCaught samples a render texture to decide whether the
 * animal is fenced into a small area. Lives, the caught list and the animation flags are static
 * fields of CreateLinearPath.
 */
using UnityEngine;
using System.Collections;

public class AnimalPath : MonoBehaviour {
	public AnimationCurve c;
	public GameObject g;
	Vector3 target;
	bool start_translate;
	float start_time;
	Vector3 pos;
	public RenderTexture texture;
	public Texture2D t;
	public Camera cam;
	public tk2dSpriteAnimation[] a;
	void Start () {
		soundsPrefab = GameObject.FindGameObjectWithTag ("Sound");
		// The "animal" level 1 to 10 sets size and base speed, and insane mode multiplies speed by
		// 2 instead of 1.5. For example, level 4 gives 2*1.5 = 3 units per second, or 4 when
		// insane. The sprite animation picked below also needs the level to be between 1 and the
		// length of a.
		if(PlayerPrefs.GetInt("animal")==1){
			transform.localScale=transform.localScale*1f;
			speed=1f*(PlayerPrefs.GetInt("insane")==0?1.5f:2f);
		}else if(PlayerPrefs.GetInt("animal")==2){
			transform.localScale=transform.localScale*1.1f;
			speed=1.33f*(PlayerPrefs.GetInt("insane")==0?1.5f:2f);
		}else if(PlayerPrefs.GetInt("animal")==3){
			transform.localScale=transform.localScale*1.1f;
			speed=1.66f*(PlayerPrefs.GetInt("insane")==0?1.5f:2f);
		}else if(PlayerPrefs.GetInt("animal")==4){
			transform.localScale=transform.localScale*1.2f;
			speed=2f*(PlayerPrefs.GetInt("insane")==0?1.5f:2f);
		}else if(PlayerPrefs.GetInt("animal")==5){
			transform.localScale=transform.localScale*1.2f;
			speed=2.33f*(PlayerPrefs.GetInt("insane")==0?1.5f:2f);
		}else if(PlayerPrefs.GetInt("animal")==6){
			transform.localScale=transform.localScale*1.3f;
			speed=2.66f*(PlayerPrefs.GetInt("insane")==0?1.5f:2f);
		}else if(PlayerPrefs.GetInt("animal")==7){
			transform.localScale=transform.localScale*1.3f;
			speed=3f*(PlayerPrefs.GetInt("insane")==0?1.5f:2f);
		}else if(PlayerPrefs.GetInt("animal")==8){
			transform.localScale=transform.localScale*1.4f;
			speed=3.33f*(PlayerPrefs.GetInt("insane")==0?1.5f:2f);
		}else if(PlayerPrefs.GetInt("animal")==9){
			transform.localScale=transform.localScale*1.4f;
			speed=3.66f*(PlayerPrefs.GetInt("insane")==0?1.5f:2f);
		}else if(PlayerPrefs.GetInt("animal")==10){
			transform.localScale=transform.localScale*1.5f;
			speed=4f*(PlayerPrefs.GetInt("insane")==0?1.5f:2f);
		}

		con = 0;
		stopForAWhileBool = false;
		stopForAWhile = 0.0f;
		// Time.timeScale carries over between scene loads, so a scene reloaded after a hit freeze
		// starts unfrozen again.
		Time.timeScale = 1;

		// checkCaught uses this ratio to size its sample grid at 100 rows and ceil(100*ratio)
		// columns.
		ratio = (float)Screen.width / Screen.height;
		Debug.Log (ratio + "ratio che" + (transform.localScale.x/4));

		collide_once=false;
		Application.targetFrameRate = 200;
		transform.eulerAngles = new Vector3 (0, 0, angle);
		this.GetComponent<tk2dAnimatedSprite> ().anim = a [PlayerPrefs.GetInt ("animal") - 1];
		this.GetComponent<tk2dAnimatedSprite> ().Play ();
		// The game pauses for the tutorial pop-up only on level 1 with animal 1 outside insane
		// mode.
		if (PlayerPrefs.GetInt ("insane") == 0 && PlayerPrefs.GetString ("tutorialPopUpEnable") == "true"&& PlayerPrefs.GetInt ("animal") == 1 && PlayerPrefs.GetInt ("level_num") == 1) {
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// The method copies the lower-left corner of CreateRender.t into t and flood-fills red from
	/// the animal's screen position mapped into that grid. The animal is caught when the fill
	/// covers at most 8% of the grid. With ratio 16/9 the grid is 178 by 100, or 17800 pixels, so
	/// the limit is 1424. An animal at screen point (960, 540) on a 1920x1080 screen starts the
	/// fill at (89, 50).
	/// </summary>
	private void checkCaught(){
		Debug.Log ("ahiya.................");
		t = new Texture2D (Mathf.CeilToInt(100*ratio), 100);
		RenderTexture.active = CreateRender.t;
		t.ReadPixels (new Rect (0, 0, Mathf.CeilToInt(100*ratio),100), 0, 0);
		Vector3 p=Camera.main.WorldToScreenPoint(transform.position);
		int pixels = TextureExtension.FloodFillArea (t, (int)((p.x) *  Mathf.CeilToInt(100*ratio) / Screen.width), (int)(p.y *100 / Screen.height), Color.red);
		pix = pixels;
		t.Apply (true, true);
		if (((float)pixels/(Mathf.CeilToInt(100*ratio)*100)) <= 0.08f) {
			// The Finish tag stops Update from moving the animal and stops not_completed walls
			// from taking a life.
			CreateLinearPath.caught.Add(this.gameObject);
			gameObject.tag = "Finish";
		}
	}

	public int con;
	public int pix;
	private float speed;
	private GameObject previous_collider;
	private GameObject soundsPrefab;
	private bool stopForAWhileBool;
	private float stopForAWhile;
	/// <summary>
	/// LateUpdate casts 90 rays spaced 4 degrees apart in the xy plane around the animal and stores
	/// in con how many hit a collider within 10 units.
	/// </summary>
	void LateUpdate(){
		int count = 0;
		for (int i = 0; i < 90; i++) {
			Ray r = new Ray(transform.position,new Vector3( Mathf.Cos(i*4*Mathf.Deg2Rad), Mathf.Sin(i*4*Mathf.Deg2Rad), 0));
			
			if(Physics.Raycast(r,10)){
				count ++;
			}
		}
		con = count;
	}

	void Update () {
		if (this.gameObject.tag == "Player" && !CreateLinearPath.next_level_anim_bool && !CreateLinearPath.game_over_anim_bool) {
			transform.Translate (Vector3.right * Time.deltaTime * speed);
		}

		// Real time is needed because a hit sets timeScale to 0, which stops scaled time. GameOver
		// runs 1.5 real seconds after the hit.
		if(stopForAWhile+1.5f <= Time.realtimeSinceStartup && stopForAWhileBool){
			stopForAWhileBool = false;
			GameOver();
		}



		RaycastHit hit;
		Vector3 min = Vector3.zero;
		float dist = 100;
		GameObject obj = null;
		// A later cast replaces an earlier one only when it is strictly closer, so ties keep the
		// earlier direction.
		if (Physics.SphereCast(transform.position,0.4f, Vector3.up, out hit,10) && hit.distance < dist){
			min = Vector3.up;dist = hit.distance; obj = hit.collider.gameObject;
		}
		if (Physics.SphereCast(transform.position,0.4f, Vector3.down, out hit,10)&& hit.distance < dist){
			min = Vector3.down;dist = hit.distance;obj = hit.collider.gameObject;
		}
		if (Physics.SphereCast(transform.position,0.4f, Vector3.left, out hit,10)&& hit.distance < dist){
			min = Vector3.left;dist = hit.distance;obj = hit.collider.gameObject;
		}
		if (Physics.SphereCast(transform.position,0.4f, Vector3.right, out hit,10)&& hit.distance < dist){
			min = Vector3.right;dist = hit.distance;obj  = hit.collider.gameObject;
		}
			
		// obj is set whenever dist drops below 100, so it is non-null here. The contact threshold
		// grows with size: a localScale.x of 4 gives 0.3 and 6 gives 0.45. Skipping
		// previous_collider stops a second reflection off the same wall while the animal is still
		// within range.
		if ( dist < 0.3f*(transform.localScale.x/4) && obj != previous_collider) {
			// collide_once limits life loss to one hit. Update never clears it, so later contacts
			// with not_completed walls fall through to the bounce branch.
			if(obj.collider.tag == "not_completed" && gameObject.tag != "Finish" &&!collide_once){
				collide_once=true;
				
				soundsPrefab.gameObject.audio.Stop();
				CreateLinearPath.life--;
				if(CreateLinearPath.life <= 0)
				{
					CreateLinearPath.game_over_anim_bool = true;
					CreateLinearPath.startTime = Time.realtimeSinceStartup;
				}
				Time.timeScale = 0;
				
				stopForAWhile = Time.realtimeSinceStartup;
				stopForAWhileBool = true;
				
				GamePlayUI.heartAnimStart = true;
				GamePlayUI.heartAnimStartTime = Time.realtimeSinceStartup;
				
			}
			else{
				// Outside insane mode the heading is mirrored. A hit below or above negates angle,
				// so 30 becomes -30. A hit on the left or right maps angle to 180 - angle, so 30
				// becomes 150. Insane mode instead picks a random angle that points away from the
				// wall.
				if (min == Vector3.down) {
					if(PlayerPrefs.GetInt("insane")==0)
					{
						transform.eulerAngles = new Vector3 (0, 0, -angle);
						angle=-angle;
					}
					else{
						transform.eulerAngles=new Vector3(0,0,UnityEngine.Random.Range(10.0f, 170.0f));
					}
				}
				if (min == Vector3.up) {
					if(PlayerPrefs.GetInt("insane")==0)
					{
						transform.eulerAngles = new Vector3 (0, 0, -angle);
						angle=-angle;
					}
					else{
						transform.eulerAngles=new Vector3(0,0,UnityEngine.Random.Range(190.0f, 350.0f));
					}
				}
				if (min == Vector3.left) {
					if(PlayerPrefs.GetInt("insane")==0)
					{
						transform.eulerAngles = new Vector3 (0, 0, 180 - angle);
						angle=180-angle;
					}
					else{
						transform.eulerAngles=new Vector3(0,0,UnityEngine.Random.Range(-80.0f, 80.0f));
					}
					}
				if (min == Vector3.right) {
					if(PlayerPrefs.GetInt("insane")==0)
					{
						transform.eulerAngles = new Vector3 (0, 0, 180 - angle);
						angle=180-angle;
					}
					else{
						transform.eulerAngles=new Vector3(0,0,UnityEngine.Random.Range(100.0f, 260.0f));
					}
				}
				previous_collider = obj;
			}
		}
	}
		private bool collide_once;
		void OnCollisionStay(Collision c) {
		}
	/// <summary>
	/// Loads asynchronously: the current scene is reloaded while lives remain, and MainMenu is
	/// loaded once lives reach zero.
	/// </summary>
	void GameOver()
	{
		if(CreateLinearPath.life <= 0)
		{
			Application.LoadLevelAsync("MainMenu");
		}
		else
		{
			Application.LoadLevelAsync(Application.loadedLevel);
		}
	}
	private float ratio;
	public float angle;

	void OnTriggerEnter(Collider collision) {
		RaycastHit hit;
		Vector3 min = Vector3.zero;
		float dist = 100;
		if (Physics.SphereCast(transform.position,0.1f, Vector3.up, out hit,10) && hit.distance < dist){
			min = Vector3.up;dist = hit.distance;
		}
		if (Physics.SphereCast(transform.position,0.1f, Vector3.down, out hit,10)&& hit.distance < dist){
			min = Vector3.down;dist = hit.distance;
		}
		if (Physics.SphereCast(transform.position,0.1f, Vector3.left, out hit,10)&& hit.distance < dist){
			min = Vector3.left;dist = hit.distance;
		}
		if (Physics.SphereCast(transform.position,0.1f, Vector3.right, out hit,10)&& hit.distance < dist){
			min = Vector3.right;dist = hit.distance;
		}
	}

	/// <summary>
	/// After 0.5 seconds of scaled time, this clears start_translate and collide_once, so a
	/// not_completed wall can take a life again.
	/// </summary>
	IEnumerator delay() {
		yield return new WaitForSeconds (0.5f);
		start_translate=false;
		collide_once=false;
	}
}
