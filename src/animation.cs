using UnityEngine;

public class animation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Restarts the clip whenever it stops, except on the fish hit last.
		if (!GetComponent<Animation>().isPlaying && Global.KilledEnemy != this.gameObject.transform.parent.name) {
			GetComponent<Animation>().Play();
		}
	}
}
