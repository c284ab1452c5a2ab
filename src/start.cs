using UnityEngine;

public class start : MonoBehaviour {
	// Use this for initialization
	void Start () {
	// Ads are turned on only when GOLD is 0.
	Global.Ads=0;
	Global.Graphics=0;
	PlayerPrefs.SetInt("GraphicsSet",0);
		if(Global.GOLD==0)
		{
			Global.Ads=1;
		}
		// LANGUAGE 0 means no language chosen yet, so the language screen is shown first.
		if(Global.LANGUAGE==0)
		{
			Application.LoadLevel("language");
		}
		else
		{
			Application.LoadLevel("menu");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
