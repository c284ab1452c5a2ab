/*
 * Drives a diver in a fishing scene. Each physics step, FixedUpdate reads keyboard and touch input
 * to turn, swim, pitch, shift the gun and fire a harpoon arrow. It also counts down air below the
 * water level, blinking warning overlays and ending in drowning, and swaps surface and underwater
 * renderers, fog, skybox and sounds when the diver crosses that level. State is shared with other
 * scripts through static Global fields (isDead, isEnemyCol, KilledEnemy, KilledEnemyCost,
 * TimeWater, WaterLevel, MONEY). Start resets them and applies gear. The trigger callbacks land a
 * hooked fish, and OnGUI overlays invisible buttons and scales the air bar.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{

	/// <summary>
	/// Distance passed to controller.Move per physics step while swimming. Start adds 0.4 each for
	/// Suit and Fins, so it ranges from 0.7 to 1.5.
	/// </summary>
	private float speed = 0.7f;
	private float jumpSpeed = 8.0f;
	private float gravity = 20.0f;
	/// <summary>
	/// Serves both as the maximum horizontal arrow distance and as the value shootingTimer is set
	/// to on firing. Start raises it to 200 for PGun or 300 for AGun; AGun is checked last, so it
	/// wins.
	/// </summary>
	private float shootLength = 150f;
	private float gunOffset = 0.6f;
	public AudioSource snd_underw1;
	public AudioSource snd_underw2;
	public AudioSource snd_shoot;

	private GameObject ARROW;
	private GameObject diver;
	private GameObject Cylinder;
	private GameObject camera;
	private GameObject har;
	private Vector3 ARROW_DEFAULT_POSITION;
	private Vector3 LastPosition;
	/// <summary>
	/// Zero means the arrow is docked and may fire. While it is positive, WhichButton calls
	/// SHOOTING every step, which adds 0.02, so only its being nonzero matters.
	/// </summary>
	private float shootingTimer;
	private float turnx;
	private float turnz;
	private float LastTime;
	private int shootingStep;
	private string LastStep;
	private bool GoBack;
	private float TerrY;
	/// <summary>
	/// Index of the next 10-second bubble mark since the diver last left the surface; FixedUpdate
	/// sets it to 1 above water.
	/// </summary>
	private int n;
	/// <summary>
	/// Absolute time at which air runs out. It is pushed forward every step above water, frozen
	/// while the menu is open and compared with Time.time by TimeCheck.
	/// </summary>
	private float UpTimeWater;
	private GameObject text;
	private GameObject text2;
	private CharacterController controller;
	private Vector3 forw = Vector3.zero;
	public static bool IS_SHUT = false;
	public static Vector3 ArrowPos;
	/// <summary>
	/// Reused [x, y, width, height] rectangles in screen pixels for the touch zones, rebuilt for
	/// each touch in WhichButton.
	/// </summary>
	private float[] cord = new float[4];
	private float[] fire = new float[4];
	private float vawe;
	private double radius;
	/// <summary>
	/// Blink state for TimeCheck: x is how far below a band's top the current on/off boundary sits,
	/// and delta is the blink length.
	/// </summary>
	private float x;
	private float delta;
	public Animator an;
	/// <summary>
	/// Together with dTime, holds the remaining air while the menu window is open so that paused
	/// time does not drain it.
	/// </summary>
	private bool setMenuTimer;
	private float dTime;


	private void OnGUI() 
	{
		// Zero alpha makes these buttons invisible, so they act only as hit areas over artwork
		// drawn elsewhere.
		GUI.color= new Color(0, 0, 0, 0);

		// Rectangles are scaled from a 1179x664 reference layout using integer math before the
		// float store. For a 1920-wide screen, x = 1920*364/1179 = 592.
		float x = Screen.width * 364 / 1179;
		float y = Screen.height*110/664;
		float w = Screen.width * 433 / 1179;
		float h = Screen.height*362/664;;
		// The unbraced nested if means the wake-up button exists only while the diver is dead.
		if (Global.isDead) 
		if (GUI.Button (new Rect (x,y,w,h), ""))
		{
			DiverWakeUp ();
		}
			
		x = Screen.width * 280 / 1179;
		y = Screen.height*14/664;
		w = Screen.width * 98 / 1179;
		h = Screen.height*96/664;;
		if (GUI.Button (new Rect (x,y,w,h), "")) 
		{
			GameObject.Find ("Canvas").GetComponent<btn_wnd> ().ShowMenu();
		}


			if ((transform.position.y < Global.WaterLevel) && (UpTimeWater-Time.time>0)&&(!Global.isDead))
			{
			// PrWater is the percent of air left. Width shrinks by 0.0036 per missing percent, and
			// the centre moves left by half of that, so a centred bar keeps its left end. At 45 of
			// 90 s, PrWater=50, scale x=0.18 and position x=0.427, and the left end stays at
			// 0.337.
			float PrWater=(UpTimeWater-Time.time)*100/Global.TimeWater;
			GameObject.Find ("progress").transform.localScale=new Vector3(0.36f, 0.1f, 1)-new Vector3((100-PrWater)*0.0036f, 0, 0);
			GameObject.Find ("progress").transform.position=new Vector3(0.517f, 0.91f, 3)-new Vector3((100-PrWater)*0.0018f, 0, 0);
			}
		else if ((transform.position.y > Global.WaterLevel) && (!Global.isDead))
		{
			// Above water the bar is full. At exactly WaterLevel, neither branch runs and the bar
			// keeps its last size.
			float PrWater=100f;
			GameObject.Find ("progress").transform.localScale=new Vector3(0.36f, 0.1f, 1)-new Vector3((100-PrWater)*0.0036f, 0, 0);
			GameObject.Find ("progress").transform.position=new Vector3(0.517f, 0.91f, 3)-new Vector3((100-PrWater)*0.0018f, 0, 0);
		}





}



	// Use this for initialization
	void Start() 
	{
		// Per-scene reset of shared run state. Gear below then overrides the default of 90 seconds
		// of air.
		Global.isDead = false;
		Global.isTerCol = false;
		Global.TimeWater = 90;
		UpTimeWater = Time.time + Global.TimeWater;
		// The water level is read from the water_bottom object, 2.28 below it. All above/below
		// tests in this class compare against this value.
		Global.WaterLevel = GameObject.Find ("water_bottom").transform.position.y-2.28f;
		Global.KilledEnemy = "";
		Global.isEnemyCol = false;

		ARROW = GameObject.Find ("arrow");
		diver = GameObject.Find ("diver");
		camera = GameObject.Find ("Main Camera");
		har = GameObject.Find ("har");
		ARROW_DEFAULT_POSITION = ARROW.transform.position;
		controller = GetComponent<CharacterController>();
		Cylinder = GameObject.Find ("harpoon1");

		// Order matters: Mask gives 120, Suit gives 120 (or 180 together with Mask), and Equipment
		// then overrides both with 1000. For example, Mask plus Suit gives 180 s.
		if (Global.Mask == 1) 
			Global.TimeWater = 120;

		if (Global.Suit == 1) 
		{
			speed = speed + 0.4f;
			Global.TimeWater = 120;
			if (Global.Mask == 1)
				Global.TimeWater = 180;
		}
		if (Global.Fins == 1) 
		{
			speed = speed + 0.4f;
		}
		if (Global.PGun == 1) 
		{ 
			shootLength = 200f;
		}
		if (Global.AGun == 1) 
		{ 
			shootLength = 300f;
		}
		if (Global.Equipment == 1) 
			Global.TimeWater = 1000;
		// A GunSpeed of zero is replaced with 1.
		if (Global.GunSpeed == 0)
			Global.GunSpeed = 1;

	}


	void Update() 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape leaves the scene for "menu" at any time, even while dead.
			Application.LoadLevel("menu");
		}
	}

	void FixedUpdate() 
	{
		// When the menu opens, the remaining air is stored once. When it closes, the deadline is
		// rebuilt from that amount. Opening with 30 s left and closing 20 s later gives
		// UpTimeWater = now + 30.
		if (GameObject.Find ("Canvas").GetComponent<btn_wnd> ().wndMenu.activeSelf) {
			if (setMenuTimer == false) {
				setMenuTimer = true;
				dTime = UpTimeWater - Time.time;
			}
		}
		if (setMenuTimer) {
			if (!GameObject.Find ("Canvas").GetComponent<btn_wnd> ().wndMenu.activeSelf) {
				setMenuTimer = false;
				UpTimeWater = Time.time + dTime;
			}
		}

		if (transform.position.y > Global.WaterLevel && !GameObject.Find ("Canvas").GetComponent<btn_wnd> ().wndMenu.activeSelf) 
		{
			// Being above water refills air by pushing the deadline a full TimeWater ahead each
			// step, and restarts the bubble count.
			UpTimeWater = Time.time+Global.TimeWater;
			n=1;
			if (snd_underw1.isPlaying || snd_underw2.isPlaying || Global.SFX != 0)
			{
				
			} 
			else 
			{
				// With SFX enabled (0) and neither clip playing, each of the two clips has a
				// 1-in-500 chance per step.
				int whichSnd = UnityEngine.Random.Range (0, 500);
				if (whichSnd == 499) 
					snd_underw1.Play ();
				if (whichSnd == 498) 
					snd_underw2.Play ();
			}
		} 
		else 
		{
			snd_underw1.Stop ();
			snd_underw2.Stop ();
		}


		// UpTimeWater - TimeWater is the last moment the diver was above water. The test opens a
		// 0.1 s window at each 10 s mark after it. Leaving the surface at t=100 with n=1 gives a
		// window from 110 to 110.1. n only advances when the diver is more than 5 below the level,
		// so shallower dives emit nothing and later marks are not reached.
		if (UpTimeWater-Global.TimeWater + 10*n < Time.time &&  UpTimeWater-Global.TimeWater+ 10*n + 0.1f > Time.time) {
			if (diver.transform.position.y < Global.WaterLevel - 5f) {
				if ((Application.loadedLevelName == "1green") && (Global.Graphics > 0) && (Global.SFX == 0) && 
					(!GameObject.Find ("bulk").GetComponent<AudioSource> ().isPlaying) &&
					!GameObject.Find ("Canvas").GetComponent<btn_wnd> ().wndMenu.activeSelf) {
					GameObject.Find ("bulk").GetComponent<AudioSource> ().Play ();
				}
				if (Global.Graphics > 0) {
					GameObject.Find ("Sphere").GetComponent<ParticleSystem> ().Emit (3);
				}
				n++;
			}
		}

		// Input and the air countdown stop once dead; only the GUI wake-up button can revive the
		// diver.
		if (!Global.isDead) 
		{ 
			WhichButton ();
			TimeCheck ();
		}


		// Font size follows screen height, for example 720/15 = 48.
		GameObject.Find ("money").GetComponent<GUIText>().fontSize = Screen.height/15;
		GameObject.Find ("money").GetComponent<GUIText>().text = Global.MONEY + " $";
		if (Global.isTerCol) 
		{
			// On terrain, more than 1 above the water level, the diver is snapped to 1.82 above
			// the ground hit by GetHeight. TerrY keeps its old value if the ray does not hit
			// ground2.
			if (diver.transform.position.y > Global.WaterLevel + 1.0f) 
			{
				GetHeight (diver.transform.position.x, diver.transform.position.z);
				diver.transform.position = new Vector3 (diver.transform.position.x,
					TerrY + 1.82f, diver.transform.position.z);
				AlignArrow ();
			}
		}


	// The still-enabled water_top renderer marks the first step below the surface, so this block
	// runs once per dive. It swaps the renderers, turns fog on, loads a skybox material named
	// after the scene from Resources and, off terrain, drops the diver 2 units.
	if (GameObject.Find ("diver").transform.position.y < Global.WaterLevel+0.5f && 
		GameObject.Find ("water_top").GetComponent<Renderer> ().enabled == true) 
		{
			if ((Global.Graphics > 0) && (Global.SFX == 0) && (Application.loadedLevelName == "1green")) 
			{
				// Random.Range with ints excludes the maximum, so one of the four splash sources
				// is picked with equal chance.
				int whichSnd = UnityEngine.Random.Range (0, 4);
				if (whichSnd == 0) 
					GameObject.Find ("vsplesk").GetComponent<AudioSource> ().Play ();
				if (whichSnd == 1) 
					GameObject.Find ("vsplesk1").GetComponent<AudioSource> ().Play ();
				if (whichSnd == 2) 
					GameObject.Find ("vsplesk2").GetComponent<AudioSource> ().Play ();
				if (whichSnd == 3) 
					GameObject.Find ("vsplesk3").GetComponent<AudioSource> ().Play ();
			}
			GameObject.Find ("water_top").GetComponent<Renderer> ().enabled = false;
			GameObject.Find ("water_bottom").GetComponent<Renderer> ().enabled = true;
			RenderSettings.fog=true;


			Material skin = Resources.Load(Application.loadedLevelName, typeof(Material)) as Material;
			RenderSettings.skybox = skin;



			an = GameObject.Find ("ground2").GetComponent<Animator> ();
			an.StopPlayback ();
			if (!Global.isTerCol) 
			{
				transform.position -= new Vector3 (0, 2, 0);
			}



		}



		// After the first 4 seconds, surface sounds are cut whenever the diver is below the
		// surface band in the 1green scene.
		if (Time.time > 4f && Global.SFX==0 && Global.Graphics>0 && Application.loadedLevelName=="1green")
		{
			if (GameObject.Find ("diver").transform.position.y < Global.WaterLevel+0.5f) 
				{
					if (GameObject.Find ("hee").GetComponent<AudioSource> ().isPlaying)
						GameObject.Find ("hee").GetComponent<AudioSource> ().Stop ();
					if (GameObject.Find ("hee1").GetComponent<AudioSource> ().isPlaying)
						GameObject.Find ("hee1").GetComponent<AudioSource> ().Stop ();
				}
		}

		// The mirror of the dive block: the enabled water_bottom renderer marks the first step
		// above the level. It restores the surface look and the Sunny2 skybox and, off terrain,
		// lifts the diver 1.82.
		if (GameObject.Find ("diver").transform.position.y > Global.WaterLevel && 
			GameObject.Find ("water_bottom").GetComponent<Renderer> ().enabled == true) 
		{
			if (Time.time > 3f && Global.SFX==0 && Global.Graphics>0 && Application.loadedLevelName=="1green")
			{
				int whichSnd = UnityEngine.Random.Range (0, 2);
				if (whichSnd==0)
					GameObject.Find ("hee").GetComponent<AudioSource> ().Play ();
				if (whichSnd==1)
					GameObject.Find ("hee1").GetComponent<AudioSource> ().Play ();

			}

			GameObject.Find ("water_top").GetComponent<Renderer> ().enabled = true;
			GameObject.Find ("water_bottom").GetComponent<Renderer> ().enabled = false;
			an = GameObject.Find ("ground2").GetComponent<Animator> ();
			an.StartPlayback ();

			RenderSettings.fog=false;
			Material skin = Resources.Load("Sunny2 Skybox", typeof(Material)) as Material;
			RenderSettings.skybox = skin;

			if (!Global.isTerCol) 
			{
				transform.position += new Vector3 (0, 1.82f, 0);
			}
		}
	}

	/// <summary>
	/// The x and z parameters are not used. The ray starts at the diver and points down, and TerrY
	/// is updated only when the first collider hit is named ground2.
	/// </summary>
	private void GetHeight(float x, float z)
	{
		Ray ray = new Ray (new Vector3 (diver.transform.position.x, diver.transform.position.y, diver.transform.position.z), Vector3.down);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) 
		{
			if (hit.collider != null) 
			{
				if (hit.collider.name == "ground2") 
				{ 
					TerrY = hit.point.y;
				}
			}

		}

	}

	private void SHOOTING()
	{

		// Called each step while the timer is positive.
		shootingTimer += 0.02f;
		if (!Global.isEnemyCol) 
		{
			// The arrow flies 3 units per step along its own up axis until the terrain-hit flag is
			// set or it rises above the water, and then docks again.
			if (!Global.ArrTerCol && ARROW.transform.position.y < Global.WaterLevel) 
			{
				ARROW.transform.position += ARROW.transform.up * 3f;
			} else 
			{
				AlignArrow ();
				Global.ArrTerCol = false;
				shootingTimer = 0f;
				GameObject.Find ("leska").GetComponent<Renderer> ().enabled = false;
			}
		} else 
		{
			// With a fish hooked, the timer is cleared but the arrow is not docked. WhichButton
			// also skips docking while isEnemyCol holds, so the arrow stays where the fish was
			// struck.
			print ("You have killed: " + Global.KilledEnemy);
			shootingTimer = 0f;

		}

		// Horizontal distance in the XZ plane only; height is ignored. With dx=120 and dz=160 the
		// radius is 200, which recalls the arrow at the base reach of 150 but not with AGun.
		radius = Mathf.Sqrt (Mathf.Abs ((diver.transform.position.x - ARROW.transform.position.x) *
		(diver.transform.position.x - ARROW.transform.position.x)) +
		Mathf.Abs ((diver.transform.position.z - ARROW.transform.position.z)* 
			(diver.transform.position.z - ARROW.transform.position.z)));
		// Beyond shootLength the arrow is recalled, so gear upgrades set the harpoon reach.
		if (radius > shootLength) 
		{
			shootingTimer = 0f;
			AlignArrow ();
		}
	}


	public void AlignArrow()
	{
		double z = 1;
		double x, y, x1;
		float angles = 0.0175f * diver.transform.eulerAngles.y;
		x = Mathf.Sin (angles) * z;
		y = Mathf.Cos (angles) * z;
		angles = 0.0175f * camera.transform.eulerAngles.x;
		x1 = Mathf.Cos (angles)*1.5f;
		// The arrow takes harpoon1's rotation with x offset by -268.
		ARROW.transform.eulerAngles = new Vector3(Cylinder.transform.eulerAngles.x - 268f, Cylinder.transform.eulerAngles.y, Cylinder.transform.eulerAngles.z);

		// Cylinder is pointed at "har" only to copy its position and then restored to harpoon1.
		// The next call reads Cylinder's rotation first, so the restore must stay.
		Cylinder = GameObject.Find ("har");
		ARROW.transform.position = new Vector3(
			Cylinder.transform.position.x, 
			Cylinder.transform.position.y,
			Cylinder.transform.position.z);

		Cylinder = GameObject.Find ("harpoon1");
	}

	/// <summary>
	/// Always returns false. It handles keyboard, then touch zones, then arrow flight, then the
	/// escape timeout of a hooked fish, in that order within one physics step.
	/// </summary>
	private bool WhichButton()
	{
				
		text = GameObject.Find ("text");
		text2 = GameObject.Find ("text2");
		float angles = 0.0175f * diver.transform.eulerAngles.y;
		if (Input.GetKey (KeyCode.A)) 
		{
			// A and D yaw this object by 1 degree per step.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y-1f, transform.eulerAngles.z);
		}
		if (Input.GetKey (KeyCode.D)) 
		{
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y+1f, transform.eulerAngles.z);
		}
		if (Input.GetKey (KeyCode.W)) 
		{				
			forw = diver.transform.TransformDirection(Vector3.forward);
			// Off terrain, swimming forward is clamped so the diver never rises above WaterLevel +
			// 1.82.
			if (!Global.isTerCol) 
			{
				controller.Move (forw * speed);
				if (diver.transform.position.y > Global.WaterLevel+1.82f) 
				{ 
					diver.transform.position =  new Vector3 (diver.transform.position.x, Global.WaterLevel+1.82f, diver.transform.position.z);

				}
			}
			else
			{
				controller.Move (forw * speed);
			}
		}
		if (Input.GetKey (KeyCode.Space)) 
		{
			// Space raises the diver by 0.5*speed per step, plus 0.4 more when the controller
			// reports grounded.
			diver.transform.position += diver.transform.up*0.5f*speed;
		}
		if (Input.GetKey (KeyCode.Space)&&(controller.isGrounded)) 
		{
			diver.transform.position += diver.transform.up*0.4f;
		}
		if (Input.GetKey (KeyCode.F)) 
		{
			// Euler angles wrap into 0..360, so 290 means -70. F pitches up to 40, and R pitches
			// down until the angle falls to 300 (-60).
			if (diver.transform.localEulerAngles.x < 40f || diver.transform.localEulerAngles.x > 290f) 
			{
				diver.transform.localEulerAngles=new Vector3(diver.transform.localEulerAngles.x+1f, diver.transform.localEulerAngles.y, 0);
			}
		}
		if (Input.GetKey (KeyCode.R)) 
		{
			if (diver.transform.localEulerAngles.x > 300f || diver.transform.localEulerAngles.x < 50f) 
			{
				diver.transform.localEulerAngles=new Vector3(diver.transform.localEulerAngles.x-1f, diver.transform.localEulerAngles.y, 0);
			}
		}
		if (Input.GetKey (KeyCode.T)) 
		{
			// T and G keep the gun's local pitch within roughly ±20 degrees.
			if (har.transform.localEulerAngles.x < 20f || har.transform.localEulerAngles.x > 340f) 
			{
				har.transform.Rotate(1f,0,0);	
			}
		}
		if (Input.GetKey (KeyCode.G)) 
		{
			if (har.transform.localEulerAngles.x < 22f || har.transform.localEulerAngles.x > 342f) 
			{
				har.transform.Rotate(-1f,0,0);	
			}
		}
		// gunOffset moves in 0.1 steps between about -0.7 and 0.7; the gun's move
		// is perpendicular to the diver's heading.
		if (Input.GetKey (KeyCode.Y)&&(gunOffset < 0.7f))
		{
			gunOffset+=0.1f;
			float x, z;
			// Rotating the heading (sin, cos) by 90 degrees gives (cos, -sin). At heading 0, Y
			// moves the gun +0.1 along x.
			x = Mathf.Sin (angles) * 0.1f;
			z = Mathf.Cos (angles) * 0.1f;
			har.transform.position += new Vector3 (z, 0, -x);
		}
		if (Input.GetKey (KeyCode.H)&&(gunOffset > -0.7f)) 
		{
			gunOffset-=0.1f;
			float x, z;
			x = Mathf.Sin (angles) * 0.1f;
			z = Mathf.Cos (angles) * 0.1f;
			har.transform.position += new Vector3 (-z, 0, x);
		}

		// Keyboard fire needs only a docked arrow, unlike touch fire, which also requires no
		// hooked fish. Setting the timer makes the SHOOTING call at the end of this method move
		// the arrow in the same step.
		if (shootingTimer == 0 && Input.GetKey (KeyCode.Z)) 
		{
			if (Global.Graphics > 0) 
			{
				GameObject.Find ("har").GetComponent<ParticleSystem> ().Emit (5);
			}
			GameObject.Find ("leska").GetComponent<Renderer> ().enabled = true;
			if (!snd_shoot.isPlaying && Global.SFX == 0)
			{
				snd_shoot.Play ();
			}
			shootingTimer = shootLength;
			GameObject.Find ("har").GetComponent<Animation> ().Play ();
		}


		for (int i = 0; i < Input.touchCount; i++) 
		{
			// Fire zone: from 312 to 1006 of 1179 across and from 0 to 558 of 664 up. Touch
			// positions count from the bottom-left.
			fire [0] = Screen.width * 312 / 1179;
			fire [1] = 0;
			fire [2] = Screen.width * 694 / 1179;
			fire [3] = Screen.height * 558 / 664;
			if (!Global.isEnemyCol && shootingTimer == 0)
				if (Input.touches [i].position.x > fire [0])
					if (Input.touches [i].position.x < fire [0] + fire [2])
						if (Input.touches [i].position.y > fire [1])
							if (Input.touches [i].position.y < fire [1] + fire [3]) 
							{
							float x, z;
							// The aim ray uses the touch in the fire zone.
							Ray ray = Camera.main.ScreenPointToRay((Vector3)Input.touches[i].position);
							text.GetComponent<GUIText>().text = " o: " + ray.origin.ToString("G3") + " d: " 
							+ ray.direction.ToString("G3") + " ss: " + Camera.main.ScreenToWorldPoint(new Vector3(100, 100,
							Camera.main.nearClipPlane + 5)).ToString("G3");
							// ss/width runs from 0 at the zone's left edge to 1 at its right edge,
							// so the sideways arrow shift falls from 1.2 to 0. A touch at the
							// zone's middle shifts it 0.6.
							float ss = Input.touches [i].position.x - Screen.width * 312 / 1179;
							float width = Screen.width * 694 / 1179;

							x = Mathf.Sin (angles) * 1.2f * (1f - ss / width);
							z = Mathf.Cos (angles) * 1.2f * (1f - ss / width);
							ARROW.transform.position += new Vector3 (-z, 0, x);
							// A target is placed 10 units along the camera ray through the touch.
							// LookAt aims the arrow's forward axis at it, and the -270 x offset
							// then turns the arrow so its up axis, used by SHOOTING, takes that
							// aim.
							GameObject.Find("target").transform.position=ray.GetPoint(10);
						ARROW.transform.LookAt(GameObject.Find("target").transform);
						ARROW.transform.localEulerAngles-=new Vector3(270, 0, 0);
							
							if (Global.Graphics > 0) 
							{
								GameObject.Find ("har").GetComponent<ParticleSystem> ().Emit (5);
							}
							GameObject.Find ("leska").GetComponent<Renderer> ().enabled = true;
							if (!snd_shoot.isPlaying && Global.SFX == 0)
							{
								snd_shoot.Play ();
							}
							shootingTimer = shootLength;

							GameObject.Find ("har").GetComponent<Animation> ().Play ();
							}
			// Left-turn zone on the left edge: from 0 to 154 across and from 226 to 356 up. The
			// turn is 1 degree per step per touch.
			cord [0] = 0;
			cord [1] = Screen.height*226/664;
			cord [2] = Screen.width * 154 / 1179;
			cord [3] = Screen.height*130/664;
			if (Input.touches [i].position.x > cord [0])
				if (Input.touches [i].position.x < cord [0] + cord [2])
					if (Input.touches [i].position.y > cord [1])
						if (Input.touches [i].position.y < cord [1] + cord [3]) 
						{
							transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y - 1f, transform.eulerAngles.z);
							text.GetComponent<GUIText>().text = "Left";
						}
			// Forward zone on the right edge: from 1004 to 1179 across and from 246 to 415 up. It
			// uses the same surface clamp as W.
			cord [0] = Screen.width*1004/1179;
			cord [1] = Screen.height*246/664;
			cord [2] = Screen.width * 175 / 1179;
			cord [3] = Screen.height*169/664;
			if (Input.touches [i].position.x > cord [0])
				if (Input.touches [i].position.x < cord [0] + cord [2])
					if (Input.touches [i].position.y > cord [1])
						if (Input.touches [i].position.y < cord [1] + cord [3])
						{
							forw = diver.transform.TransformDirection(Vector3.forward);
							if (!Global.isTerCol) 
							{
								controller.Move (forw * speed);
								if (diver.transform.position.y > Global.WaterLevel+1.82f) 
								{ 
									diver.transform.position =  new Vector3 (diver.transform.position.x, Global.WaterLevel+1.82f, diver.transform.position.z);
								}
							}
							else
							{
								controller.Move (forw * speed);
							}


						}
			// Right-turn zone just right of the left-turn zone: from 154 to 308 across.
			cord [0] = Screen.width * 154 / 1179;
			cord [1] = Screen.height*226/664;
			cord [2] = Screen.width * 154 / 1179;
			cord [3] = Screen.height*130/664;
			if (Input.touches [i].position.x > cord [0])
				if (Input.touches [i].position.x < cord [0] + cord [2])
					if (Input.touches [i].position.y > cord [1])
						if (Input.touches [i].position.y < cord [1] + cord [3]) 
						{
							transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y + 1f, transform.eulerAngles.z);
							text.GetComponent<GUIText>().text = "Right";
						}
			// The upper left zone (from 360 to 478 up) pitches like R, and the lower one below it
			// (from 127 to 245 up) pitches like F, within the same angle limits.
			cord [0] = Screen.width*0/1179;
			cord [1] = Screen.height*360/664;
			cord [2] = Screen.width * 308 / 1179;
			cord [3] = Screen.height*118/664;	
			if (Input.touches [i].position.x > cord [0])
				if (Input.touches [i].position.x < cord [0] + cord [2])
					if (Input.touches [i].position.y > cord [1])
						if (Input.touches [i].position.y < cord [1] + cord [3])
							if (diver.transform.localEulerAngles.x > 300f || diver.transform.localEulerAngles.x < 50f) 
							{
							diver.transform.localEulerAngles=new Vector3(diver.transform.localEulerAngles.x-1f, diver.transform.localEulerAngles.y, 0);
								text.GetComponent<GUIText>().text = "up";
							}
			cord [0] = Screen.width*0/1179;
			cord [1] = Screen.height*127/664;
			cord [2] = Screen.width * 308 / 1179;
			cord [3] = Screen.height*118/664;	
			if (Input.touches [i].position.x > cord [0])
				if (Input.touches [i].position.x < cord [0] + cord [2])
					if (Input.touches [i].position.y > cord [1])
						if (Input.touches [i].position.y < cord [1] + cord [3])
							if (diver.transform.localEulerAngles.x < 40f || diver.transform.localEulerAngles.x > 290f) 
							{
							diver.transform.localEulerAngles=new Vector3(diver.transform.localEulerAngles.x+1f, diver.transform.localEulerAngles.y, 0);
							text.GetComponent<GUIText>().text = "down";
							}
		}
		// After input, either advance the flight or keep the arrow docked at the gun. Docking is
		// skipped while a fish is hooked.
		if (shootingTimer > 0)
			SHOOTING ();
		else
			if (!Global.isEnemyCol) 
			{
				AlignArrow ();
				GameObject.Find ("leska").GetComponent<Renderer> ().enabled = false;
			}
		// A hooked fish escapes after 15 seconds. The image and the name use KilledEnemyCost minus
		// 1, so cost must be 1..5 or the lookup throws.
		if (Global.isEnemyCol && (Time.time - Global.KillTime > 15)) 
		{
			// Index 0..4 in these tables corresponds to KilledEnemyCost 1..5.
			string[] whichFish = { "ersh", "chebak", "carp", "shuka", "arap" };
			string[] whichFishName = { "ерш", "чебак", "карп", "щука", "арапайма" };
			string[] whichFishNameEn = { "ruff", "rudd", "carp", "pike", "arapaima" };
			SharedWindows.wndCong2.SetActive (true);
			GameObject.Find ("img_congr").GetComponent<Image> ().sprite = 
			Resources.Load<Sprite> ("img/fish_pic/" + whichFish [(int)(Global.KilledEnemyCost - 1)]);
			if (Global.LANGUAGE == 2) 
			{
				GameObject.Find ("ttl_wndCong").GetComponent<Text> ().text = "Too bad!";
				GameObject.Find ("ttl_wndCong2").GetComponent<Text> ().text
				= "Fish " + whichFishNameEn [(int)(Global.KilledEnemyCost - 1)] + " left you";
			} else 
			{
				GameObject.Find ("ttl_wndCong").GetComponent<Text> ().text = "Очень жаль... ";
				GameObject.Find ("ttl_wndCong2").GetComponent<Text> ().text
				= "Рыба " + whichFishName [(int)(Global.KilledEnemyCost - 1)] + " успела уйти от тебя!";
			}
			// The fish object is destroyed and the hook state cleared, so a later trigger cannot
			// land it.
			Destroy(GameObject.Find(Global.KilledEnemy));
			Global.KilledEnemy = "";
			Global.KilledEnemyCost=0;
			Global.isEnemyCol = false;
			AlignArrow ();
			GameObject.Find ("leska").GetComponent<Renderer> ().enabled = false;
		}
		if (shootingTimer == 0 && Global.isEnemyCol)
			shootingTimer = 0;
		return false;
	}

	/// <summary>
	/// Triggers only matter while a fish is hooked. The parent-of-parent lookup throws for shallow
	/// hierarchies; the empty catch, around the lookup alone, turns that into no catch.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		// TriggerApply is called outside the try block, so exceptions thrown inside it are not
		// swallowed by the empty catch.
		bool landed = false;
		try
		{
			if (Global.KilledEnemy != "") 
			{
				if ((other.gameObject.name == "arrow") || (other.gameObject.transform.parent.gameObject.
					transform.parent.gameObject.name == Global.KilledEnemy)) 
				{	
					landed = true;
				}
			}	
		}
		catch
		{
		}
		if (landed)
			TriggerApply();
	}

	void OnTriggerStay(Collider other)
	{
		// Stay fires every step while overlapping. After the first landing clears KilledEnemy, the
		// non-empty check stops repeat payouts.
		bool landed = false;
		try
		{
			if (Global.KilledEnemy != "") 
			{
				if ((other.gameObject.name == "arrow") || (other.gameObject.transform.parent.gameObject.
					transform.parent.gameObject.name == Global.KilledEnemy)) 
				{	
					landed = true;
				}
			}
		}
		catch
		{
		}
		if (landed)
			TriggerApply();
	}

	private void TriggerApply()
	{
		// The two Russian tables hold different grammatical forms of the same five names, one for
		// each of the two sentences. The English tables are identical to each other.
		string[] whichFishName = { "ерша", "чебака", "карпа", "щуку", "арапайму" };
		string[] whichFishNameEn = { "ruff", "rudd", "carp", "pike", "arapaima" };
		string[] whichFish = { "ersh", "chebak", "carp", "shuka", "arap" };
		string[] whichFish1 = { "ерша", "чебака", "карпа", "щуки", "арапаймы" };
		string[] whichFishEn = { "ruff", "rudd", "carp", "pike", "arapaima" };
		// Messages appear only in 1green when the "notice" preference is 0. In every case the
		// payout, rating and reset below still run.
		if ((Application.loadedLevelName == "1green") && (PlayerPrefs.GetInt ("notice") == 0)) 
		{
			SharedWindows.IcoArrow.SetActive (false);
			if (SharedWindows.wndCong1.activeSelf) 
				SharedWindows.wndCong1.SetActive (false);
			SharedWindows.wndCong2.SetActive (true);
			// The goal message is shown when this catch reaches 90 or money is already at 90 or
			// more. Money 87 with cost 5 gives 92 and the goal message. Money 80 with cost 3 shows
			// 90-80-3 = 7 still needed.
			if ((Global.MONEY < 90) && (Global.MONEY + Global.KilledEnemyCost >= 90)
				|| (Global.MONEY >= 90))
			{
				GameObject.Find ("img_congr").GetComponent<Image> ().sprite = Resources.Load<Sprite> 
					("img/fish_pic/" + whichFish [(int)(Global.KilledEnemyCost - 1)]);
				if (Global.LANGUAGE == 2) 
				{
					GameObject.Find ("ttl_wndCong").GetComponent<Text> ().text = 
						"You caught " + whichFishNameEn [(int)(Global.KilledEnemyCost - 1)] + "!";
					GameObject.Find ("ttl_wndCong2").GetComponent<Text> ().text
					= "Weight " + whichFishEn [(int)(Global.KilledEnemyCost - 1)] +
						" was " + UnityEngine.Random.Range((int)Global.KilledEnemyCost * 101, (int)Global.KilledEnemyCost * 201) +
						" grams. Congratulations! You got enough money to start an underwater hunt on the sea! Go to the menu and start the hunt in a new place!";
				} 
				else 
				{
					GameObject.Find ("ttl_wndCong").GetComponent<Text> ().text = 
						"Ты поймал " + whichFishName [(int)(Global.KilledEnemyCost - 1)] + "!";
					GameObject.Find ("ttl_wndCong2").GetComponent<Text> ().text
					= "Вес " + whichFish1 [(int)(Global.KilledEnemyCost - 1)] + " составил " +
					UnityEngine.Random.Range((int)Global.KilledEnemyCost * 101, (int)Global.KilledEnemyCost * 201) +
					" граммов. Поздравляю! Ты накопил достаточно денег, чтобы начать подводную охоту на море! Перейди в меню и начни охоту в новом месте!";
				}
				}
				else if (Global.MONEY < 90)
				{
					GameObject.Find ("img_congr").GetComponent<Image> ().sprite = Resources.Load<Sprite> 
					("img/fish_pic/" + whichFish [(int)(Global.KilledEnemyCost - 1)]);
					if (Global.LANGUAGE == 2) 
					{
						GameObject.Find ("ttl_wndCong").GetComponent<Text> ().text = 
					"You caught " + whichFishNameEn [(int)(Global.KilledEnemyCost - 1)] + "!";
						GameObject.Find ("ttl_wndCong2").GetComponent<Text> ().text
						= "Weight " + whichFishEn [(int)(Global.KilledEnemyCost - 1)] + " was " +
							UnityEngine.Random.Range ((int)Global.KilledEnemyCost * 101, (int)Global.KilledEnemyCost * 201) +
							" grams. For the fish you get $" + (int)Global.KilledEnemyCost + ". To go hunting on the sea you have to catch fish even at $" +
							(90 - Global.MONEY - (int)Global.KilledEnemyCost) + ".";
					} 
					else 
					{
						GameObject.Find ("ttl_wndCong").GetComponent<Text> ().text = 
						"Ты поймал " + whichFishName [(int)(Global.KilledEnemyCost - 1)] + "!";
						GameObject.Find ("ttl_wndCong2").GetComponent<Text> ().text
						= "Вес " + whichFish1 [(int)(Global.KilledEnemyCost - 1)] + " составил " +
						UnityEngine.Random.Range((int)Global.KilledEnemyCost * 101, (int)Global.KilledEnemyCost * 201) +
						" граммов. За нее ты получаешь " + (int)Global.KilledEnemyCost +
						"$. Чтобы отправиться охотиться на море тебе надо наловить рыбы еще на " +
						(90 - Global.MONEY - (int)Global.KilledEnemyCost)  + "$.";
					}
				}
			}
		// Money is added after the message, so the remaining amount shown takes this catch off.
		Global.MONEY+=(int)Global.KilledEnemyCost;
		// Every landed fish adds one to the stored rating, which btn_wnd then submits.
		PlayerPrefs.SetInt("rating", PlayerPrefs.GetInt("rating") + 1);
		GameObject.Find ("Canvas").GetComponent<btn_wnd> ().SubmitRating ();
		Destroy (GameObject.Find (Global.KilledEnemy));
		Global.KilledEnemy = "";
		Global.KilledEnemyCost=0;
		Global.isEnemyCol = false;
		AlignArrow ();
		GameObject.Find ("leska").GetComponent<Renderer> ().enabled = false;

		// Values 51..99 pass, so wuu2 plays for 49 of the 100 values and this object's own
		// AudioSource plays otherwise.
		if (UnityEngine.Random.Range (0, 100) > 50) 
			GameObject.Find ("wuu2").GetComponent<AudioSource> ().Play ();
		else 
			GetComponent<AudioSource>().Play ();
	}


	void OnTriggerExit(Collider other) 
	{
	
	}

	private void TimeCheck()
	{
		// Seconds of air left. It is negative once the deadline passes while the diver is still
		// below WaterLevel.
		float waterProt = UpTimeWater - Time.time;
		if (transform.position.y < Global.WaterLevel) 
		{
			if (waterProt < 0) 
			{
				// DeathReset sets isDead, and FixedUpdate stops calling this method after that, so
				// death is handled once.
				DeathReset ();
				GameObject.Find ("death3").GetComponent<GUITexture> ().enabled = true;
				if (Global.SFX == 0)
					snd_shoot.Play (5);
			} 
			else 
				if (waterProt < 1) 
				{
					// Three bands (below 7, 3 and 1 s) blink death1, death2 and death3. Entering a
					// band within its first 0.1 s resets x and delta to the blink length. Tracing
					// the 7 band with 0.7: the overlay is on from 7 to 6.3 and off from 6.3 to
					// 5.6, then x becomes 2.1, so it is on from 5.6 to 4.9, and so on. The 3 band
					// blinks every 0.35 s and the 1 band every 0.2 s.
					if (waterProt > 0.9) 
					{
						x = 0.2f;
						delta = 0.2f;
					}
					if (waterProt > (1 - x)) 
					{ 
						GameObject.Find ("death3").GetComponent<GUITexture> ().enabled = true;
						GameObject.Find ("Sphere").GetComponent<ParticleSystem> ().Emit (3);
					} 
					else 
					{
						GameObject.Find ("death3").GetComponent<GUITexture> ().enabled = false;
						if (waterProt<(1-x-delta))
							x=x+2*delta;
					}
				} 
				else 
				if (waterProt < 3) 
				{
					if (waterProt > 2.9) 
					{
						x = 0.35f;
						delta = 0.35f;
					}
					if (waterProt > (3 - x)) 
						GameObject.Find ("death2").GetComponent<GUITexture> ().enabled = true;
					else 
					{
						GameObject.Find ("death2").GetComponent<GUITexture> ().enabled = false;
						if (waterProt<(3-x-delta))
							x=x+2*delta;
					}
				} 
				else 
				if (waterProt < 7) 
				{
					if (waterProt > 6.9) 
					{
						x = 0.7f;
						delta = 0.7f;
					}
					if (waterProt > (7 - x)) 
						GameObject.Find ("death1").GetComponent<GUITexture> ().enabled = true;
					else 
					{
						GameObject.Find ("death1").GetComponent<GUITexture> ().enabled = false;
						if (waterProt<(7-x-delta))
							x=x+2*delta;
					}
				} 
		} 
		else 
		{
			// At or above the water level all warnings are hidden. The countdown itself is
			// refreshed in FixedUpdate.
			GameObject.Find ("death1").GetComponent<GUITexture> ().enabled = false;
			GameObject.Find ("death2").GetComponent<GUITexture> ().enabled = false;
			GameObject.Find ("death3").GetComponent<GUITexture> ().enabled = false;
		}
	}
	
	private void DeathReset()
	{
		// LANGUAGE 1 uses the "drowned" image; any other value uses drowned_eng.
		if (Global.LANGUAGE == 1)
			GameObject.Find ("drowned").GetComponent<GUITexture> ().enabled = true;
		else 
			GameObject.Find ("drowned_eng").GetComponent<GUITexture> ().enabled = true;
		// Money falls to GOLD if that is positive, otherwise to 0.
		Global.MONEY = 0;
		if (Global.GOLD > Global.MONEY) Global.MONEY = Global.GOLD;
		Global.isDead = true;
		(Global.DeathCnt)++;
		// Every fifth death strips all gear and sets air to 60 s. speed and shootLength keep their
		// boosted values, and TimeWater keeps 60 until Start runs again on the next scene load.
		if (Global.DeathCnt == 5) 
		{
			Global.TimeWater = 60;
			Global.DeathCnt = 0;
			Global.lic2 = 100;
			Global.lic3 = 100;
			Global.lic4 = 100;
			Global.Mask = 0;
			Global.Suit = 0;
			Global.Fins = 0;
			Global.PGun = 0;
			Global.AGun = 0;
			Global.Equipment = 0;
		}
	}

	private void DiverWakeUp()
	{
		// Fixed respawn pose. The air deadline is not reset here; FixedUpdate refreshes it once
		// the diver is above WaterLevel.
		transform.position = new Vector3 (-26.51f, 883.5482f, -72.04118f);
		transform.eulerAngles = new Vector3 (9.415253f, 288.2329f, 359.1417f);
		GameObject.Find ("Plane").transform.position = new Vector3 (0, 830, 0);
		GetComponent<GameSpace4>().Set (1);
		GameObject.Find ("drowned").GetComponent<GUITexture> ().enabled = false;
		GameObject.Find ("drowned_eng").GetComponent<GUITexture> ().enabled = false;
		GameObject.Find ("death3").GetComponent<GUITexture> ().enabled = false;
		GameObject.Find ("death2").GetComponent<GUITexture> ().enabled = false;
		GameObject.Find ("death1").GetComponent<GUITexture> ().enabled = false;
		AlignArrow ();
		Global.isDead = false;
		Global.KilledEnemy = "";
		Global.isEnemyCol = false;
	} 
}
