/*
 * Each frame moves the object named "Sphere" onto the diver's position. AlignArrow copies the
 * rotation of "Cylinder" onto "arrow" and offsets it by the diver's yaw and the camera's pitch.
 */
using UnityEngine;

public class CatchHand : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	GameObject.Find("Sphere").transform.position =GameObject.Find("diver").transform.position;	
	}

	void OnCollisionEnter(Collision collision) {
	}
	/// <summary>
	/// Puts the arrow 0.63 units out from the cylinder, horizontally, in the diver's facing
	/// direction, and lowers it by sin(camera pitch)*0.6. 0.0175 roughly converts degrees to
	/// radians: a yaw of 90 gives x≈0.63 and z≈0.
	/// </summary>
	void AlignArrow()
	{
		double xz;
		double x;
		double z;
		double y;
		float angle;
		GameObject arrow=GameObject.Find("arrow");
		GameObject player=GameObject.Find("diver");
		GameObject cylinder=GameObject.Find("Cylinder");
		GameObject camera=GameObject.Find("Main Camera");
		angle=0.0175f*player.transform.eulerAngles.y;
		xz=0.63;
		x=Mathf.Sin (angle)*xz;
		z=Mathf.Cos (angle)*xz;
		angle=0.0175f*camera.transform.eulerAngles.x;
		y=Mathf.Sin (angle)*0.6f;
		arrow.transform.eulerAngles=new Vector3(cylinder.transform.eulerAngles.x,cylinder.transform.eulerAngles.y,cylinder.transform.eulerAngles.z);
		arrow.transform.position=new Vector3(cylinder.transform.position.x+(float)x,cylinder.transform.position.y-(float)y,cylinder.transform.position.z+(float)z);
	}
}
