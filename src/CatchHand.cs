using UnityEngine;

public class CatchHand : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	// Keeps Sphere glued to the diver every frame.
	GameObject.Find("Sphere").transform.position =GameObject.Find("diver").transform.position;	
	}

	void OnCollisionEnter(Collision collision) {
	}
	/// <summary>
	/// Places the arrow 0.63 units ahead of Cylinder along the diver's heading and lowers it by 0.6
	/// times the sine of the camera pitch.
	/// </summary>
	void AlignArrow()
	{
		double xz;
		double x;
		double z;
		double y;
		float angl;
		GameObject arrow=GameObject.Find("arrow");
		GameObject player=GameObject.Find("diver");
		GameObject collid=GameObject.Find("Cylinder");
		GameObject camer=GameObject.Find("Main Camera");
		angl=0.0175f*player.transform.eulerAngles.y;
		xz=0.63;
		x=Mathf.Sin (angl)*xz;
		z=Mathf.Cos (angl)*xz;
		angl=0.0175f*camer.transform.eulerAngles.x;
		y=Mathf.Sin (angl)*0.6f;
		arrow.transform.eulerAngles=new Vector3(collid.transform.eulerAngles.x,collid.transform.eulerAngles.y,collid.transform.eulerAngles.z);
		arrow.transform.position=new Vector3(collid.transform.position.x+(float)x,collid.transform.position.y-(float)y,collid.transform.position.z+(float)z);
	}
}
