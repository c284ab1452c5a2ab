/*
 * Drives one fish through a CharacterController on each physics step. While the diver is far away,
 * the fish wanders with random turns. Within AlertDist it switches to runspeed and plays its
 * second animation clip, and beyond FreeDist it goes back to wandering. Every few seconds it
 * raycasts down to "ground2" to keep above the terrain, to sink, or to steer toward deeper ground
 * below "water_bottom". Kills are read from Global.KilledEnemy and the fish's value is reported in
 * Global.KilledEnemyCost.
 */
using UnityEngine;

public class move : MonoBehaviour {
	float deltatime;	// time between calculations movement of fish
	float turnTime; 	// start turning
	float startmovetime;
	float startturntime;
	float sign;
	public int AlertDist=100; // monster alert if dist<
	/// <summary>
	/// Between AlertDist and FreeDist (100 to 151) the current run state is kept, so a running fish
	/// doesn't flicker back to wandering.
	/// </summary>
	public int FreeDist=151; // monster run free if dist>FreeDist 
	GameObject diver;
	Vector3 LastPosition;
	public int isTurning;
	public int isMonsterRun;
	float FishSpeed=0.2f;
	public float walkspeed=0.2f;
	public float runspeed=1;
	public float fishcost=1;
	int rot;
	double radius;
	float TerrY;
	float deeptime;
	bool CollisionExit;
	bool isKilled;
	bool playernear;
	bool isRunA;

	// Use this for initialization
	void Start () {
	diver=GameObject.Find ("diver");
	CalcRadius ();
	// Random.Range(1,5) returns 1 to 4, so deltatime falls between 0.65 (1/4) and 1.4 (1/1)
	// seconds.
	deltatime=0.4f+1f/Random.Range(1,5);
	startmovetime=deltatime*2+Time.time;
	 LastPosition = transform.position;
	}
	/// <summary>
	/// Returns its result through TerrY, which callers read afterwards. A "ground2" hit gives its
	/// y, any other hit gives 10000, and no hit leaves TerrY unchanged.
	/// </summary>
	void GetHeight(float x,float y,float z){
		Ray raycast = new Ray(new Vector3(x,y,z), -Vector3.up);
		RaycastHit raycastHit;
		if(Physics.Raycast(raycast,out raycastHit)){
			if(raycastHit.collider!=null && raycastHit.collider.name=="ground2")
		       {
				TerrY=raycastHit.point.y;
			}
			else
			{
				TerrY=10000f;
			}
				
    		}
	}
	
	
	void FixedUpdate () {
	deltatime=0.4f+1f/Random.Range(1,5);
	diver=GameObject.Find ("diver");
		LastPosition = transform.position;
		// A killed fish publishes its fishcost and skips proximity checks from now on.
		if(Global.KilledEnemy==name)
		{
			isKilled=true;
		Global.KilledEnemyCost=fishcost;
			isMonsterRun=0;
		}
		if(!isKilled)
		{
		  IsPlayerNear();
		}
		// Destroying this removes only this component, so the fish stops being driven once it is
		// less than 5 units below water_bottom.
		if(transform.position.y>GameObject.Find("water_bottom").transform.position.y-5)
		{
			Destroy(this);
		} 
		// Rotates 2 degrees per step in the chosen direction until turnTime has passed, then takes
		// one step and switches to running.
		if(isTurning>0)
		{
			if(isTurning==1)
			{
		 transform.localEulerAngles=new Vector3(0,transform.localEulerAngles.y+2,0);
			}
			else
			{
				transform.localEulerAngles=new Vector3(0,transform.localEulerAngles.y-2,0);
			}
			if(turnTime<Time.time)
			{	
		MonsterRun();
				isTurning=0;
				isMonsterRun=1;
			}
		}
		 // Terrain checks are throttled: every 10 seconds when Global.FPS (measured by preloader)
		 // is under 10, otherwise every 2 seconds.
		 if(Time.time>deeptime)
		{
	
 			GetHeight(transform.position.x,transform.position.y,transform.position.z);
			if(name!="duck")
			{
				if(transform.position.y>GameObject.Find("water_bottom").transform.position.y-30)
				{
					if(transform.position.y<GameObject.Find("water_bottom").transform.position.y)
					{
							if(TerrY<GameObject.Find("water_bottom").transform.position.y)
					{
							// If the terrain is more than 40 below water_bottom, the fish sinks 5%
							// of its height above it per check. For example, y=50 and TerrY=10
							// lowers it by 2. Otherwise it aims for deeper water and holds off
							// wandering for 10 seconds.
							if(GameObject.Find("water_bottom").transform.position.y>(TerrY+40))
							{
								transform.position -= new Vector3(0,0.05f*(transform.position.y-TerrY),0);
							}
			else
								{
									DeepFind();
									startmovetime=Time.time+10;
									isTurning=0;
								}
						
					}
					}
				}
			}
			// Keeps the fish at least 5 units above the terrain, but only where the terrain is
			// more than 20 below water_bottom.
			if(transform.position.y<(TerrY+5))
			{
				if(TerrY+20<GameObject.Find("water_bottom").transform.position.y)
				{
					transform.position= new Vector3(transform.position.x,TerrY+5,transform.position.z);
				}
			}
			if(Global.FPS<10)
			{
				deeptime=Time.time+10f;
			}
			else
			{
				deeptime=Time.time+2f;
			}
		}
		if(isMonsterRun==1)
		{
			MonsterRun();
		}

	} // end update
	/// <summary>
	/// Samples 12 points, 30 degrees apart on a radius of 20, and faces the fish toward the lowest
	/// terrain under water_bottom. If none qualifies, it faces yaw 0. TerrY is restored because
	/// GetHeight overwrites it.
	/// </summary>
	void DeepFind()
	{
		float r=20f;
		float i;
		float tx,tz,lowest;
		int lowestAngle=0;
		float below=TerrY;
		lowest=1000;
		for(i=0f;i<360f;i+=30f)
		{
			tx=Mathf.Sin(0.0175f*i)*r+transform.position.x;
			tz=Mathf.Cos(0.0175f*i)*r+transform.position.z;
			GetHeight(tx,transform.position.y,tz);
		
			if(lowest>TerrY)
			{
			
			if(TerrY<GameObject.Find("water_bottom").transform.position.y)
			{
				lowest=TerrY;
				lowestAngle=(int)i;
			}
		}}
		transform.eulerAngles=new Vector3(0,lowestAngle,0);
		TerrY=below;
	}
	void IsPlayerNear () // monster run or not
	{

// monster not run in near player
		CalcRadius ();
		int i;
		// Wandering: the fish walks straight until startmovetime, then alternates between turn
		// windows of deltatime and pauses.
		if (radius > AlertDist && isMonsterRun == 0) {
						
			if(startmovetime > Time.time)
			{
				FishSpeed=walkspeed;
				MonsterRun(); // run forward direction				
			}
			else
			if(startturntime<Time.time)
			{
				startturntime=deltatime+Time.time;
				// Integer Random.Range(-1,1) returns -1 or 0, which maps to a turn direction of -1
				// or +1.
				sign=Random.Range(-1,1);
				if(sign<0)
				{
					sign=-1;
				}
				else
				{
					sign=1;
				}
			}
			if(startturntime>Time.time)
			{
	transform.localEulerAngles=new Vector3(0,transform.localEulerAngles.y+sign*2,0);
				MonsterRun(); // run forward direction
			}
			else
			if(startmovetime<Time.time)
			{
				startmovetime=deltatime*4+Time.time;
			}

		} 

	// A radius exactly equal to AlertDist matches neither branch. The switch to the run animation
	// happens only once per fish, through isRunA. Any exception from a missing child or Animation
	// is swallowed.
	if (radius < AlertDist && isMonsterRun ==0 ) {
			isMonsterRun=1;	
FishSpeed=runspeed;
			MonsterRun();  // run forward direction
	if(!isRunA)
	{
		i=0;
		try {
		foreach (AnimationState state in transform.GetChild(0).GetComponent<Animation> () ) {			
			if(i==1)
			{
				transform.GetChild(0).GetComponent<Animation>().Play (state.clip.name);
			}
			i+=1;
		}
		}
		catch{}
		isRunA=true;
	}
			playernear=true;
	} 
		if (radius > FreeDist && isMonsterRun == 1) {
						isMonsterRun=0;
			playernear=false;
				}
 // ======================break process================

	} // IsPlayerNear
	/// <summary>
	/// Moves along the local forward direction by FishSpeed on each call, not scaled by frame time.
	/// The CharacterController applies collisions and needs to be on the object.
	/// </summary>
	void MonsterRun () {
		Vector3 speed=Vector3.zero;
		{CharacterController controller = GetComponent<CharacterController>();
speed = transform.TransformDirection(Vector3.forward); // направление движения
controller.Move(speed * FishSpeed);	} // Move forward / backward
	}
	/// <summary>
	/// Same as MonsterRun, but along the local down direction.
	/// </summary>
	void MonsterDown () {
		Vector3 speed=Vector3.zero;
		{CharacterController controller = GetComponent<CharacterController>();
speed = transform.TransformDirection(Vector3.down); // направление движения
controller.Move(speed * FishSpeed);	} // Move forward / backward
	}
	/// <summary>
	/// Same as MonsterRun, but along the local back direction.
	/// </summary>
	void MonsterBack () {
		Vector3 speed=Vector3.zero;
		{CharacterController controller = GetComponent<CharacterController>();
speed = transform.TransformDirection(Vector3.back); // направление движения
controller.Move(speed * FishSpeed);	} // Move forward / backward
	}
	/// <summary>
	/// Horizontal distance to the diver. A fish at x=3, z=4 and a diver at the origin gives 5.
	/// </summary>
	void CalcRadius() {
		float Fishx = transform.position.x;
	float playerx = diver.transform.position.x;
	float Fishz = transform.position.z;
	float playerz = diver.transform.position.z;
	radius = Mathf.Sqrt (((Fishx-playerx)*(Fishx-playerx)+(Fishz-playerz)*(Fishz-playerz)));
}


}// End Script
