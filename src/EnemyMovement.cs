/*
 * Moves every "Enemy"-tagged object. Each monster has its own slot in parallel arrays. Once the
 * diver comes within 5 horizontal units, the monster steps forward every frame, and it keeps doing
 * so until the diver is more than 100 units away. When a step shows the monster has barely moved,
 * it starts turning 2 degrees per frame in a random direction. It stops turning after a short
 * time, or once it moves freely again.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour {

	GameObject[] Monster;
	GameObject diver;
	Vector3[] LastPosition;
	float[] turnTime;
	int[] isTurning;
	int[] isMonsterRun;
	// Use this for initialization
	void Start () {
	// The per-monster arrays are sized from this first search, and Update indexes them by the same
	// positions.
	Monster= GameObject.FindGameObjectsWithTag("Enemy");
	diver=GameObject.Find("diver");
	LastPosition = new Vector3[Monster.Length];
	turnTime=new float [Monster.Length];
	isTurning=new int [Monster.Length];
	isMonsterRun=new int [Monster.Length];
	for (int i=0;i< Monster.Length;i++)
	{
		LastPosition[i] = Monster[i].transform.position;
	}
	}
	
	// Update is called once per frame
	void Update () {
	Monster= GameObject.FindGameObjectsWithTag("Enemy");
	IsPlayerNear();
	for (int i=0;i< Monster.Length;i++)
	{
		// ---- process turn to escape ---------
		if(isTurning[i]>0)
		{
			if(isTurning[i]==1)
			{
				Monster[i].transform.localEulerAngles=new Vector3(0,Monster[i].transform.localEulerAngles.y+2,0);
			}
			else
			{
				Monster[i].transform.localEulerAngles=new Vector3(0,Monster[i].transform.localEulerAngles.y-2,0);
			}
			// Random.Range(1,3) returns 1 or 2, and integer division by 2 makes that 0 or 1. So
			// the turn ends after more than 2 seconds, or after more than 1 second when the bonus
			// is 1.
			double turned=(Time.time-turnTime[i])+Random.Range(1,3)/2;
				if(turned>2)
				{
					isTurning[i]=0;
				}
		}	
		// -------  process run to player -------
		if(isMonsterRun[i]==1)
		{
			MonsterRun(i);
		}
		
	}
	}
	void IsPlayerNear () // monster run or not
	{
		for (int i=0;i< Monster.Length;i++)
		{
	 	// This is horizontal distance only, ignoring y. Between 5 and 100 units the previous run
	 	// state is kept, so the chase continues until the diver is well away.
	 	double radius=Mathf.Sqrt (Mathf.Abs((Monster[i].transform.position.x-diver.transform.position.x)*(Monster[i].transform.position.x-diver.transform.position.x))+Mathf.Abs((Monster[i].transform.position.z-diver.transform.position.z)*(Monster[i].transform.position.z-diver.transform.position.z)));
			if(radius<5)
			{
				isMonsterRun[i]=1;
				MonsterRun(i); // run forward direction
				print ("Monster RUN");
			}
			if(radius>100)
			{
				isMonsterRun[i]=0;
				print ("Monster STOP");
			}
		} // end for player near
	} // IsPlayerNear
	void MonsterRun (int i) {
		Monster[i].transform.position += (Monster[i].transform.forward * 0.1f);
		// Horizontal distance moved since the previous MonsterRun call. LastPosition is refreshed
		// at the end of this method.
		double radius=Mathf.Sqrt (Mathf.Abs((Monster[i].transform.position.x-LastPosition[i].x)*(Monster[i].transform.position.x-LastPosition[i].x))+Mathf.Abs((Monster[i].transform.position.z-LastPosition[i].z)*(Monster[i].transform.position.z-LastPosition[i].z)));
		if(radius<0.01&&isTurning[i]==0) // problem for player
		{
			Monster[i].transform.position=LastPosition[i];
		}		
		if(radius>0.05&&isTurning[i]>0) // problem for player
		{
			isTurning[i]=0;
		}
		// Random.Range(0,3) returns 0, 1 or 2. Only 2 gives state 1 (+2 degrees per frame), so two
		// times in three the monster turns the other way.
		if(radius<0.05)
		{
			if(Random.Range(0,3)>1)
			{
				isTurning[i]=1;
			}
			else
			{
				isTurning[i]=2;
			}
			turnTime[i]=Time.time;
		}
		LastPosition[i] = Monster[i].transform.position;
	} // end monsterrun
}
