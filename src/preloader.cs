/*
 * Loads the scene chosen by Global.GameType asynchronously and shows a progress bar by stretching
 * and shifting "p2". The first time progress passes 50%, the seconds elapsed since Start are
 * stored in Global.FPS. Language 2 shows the English splash.
 */
using UnityEngine;
using System.Collections;

public class preloader : MonoBehaviour {
	public AsyncOperation async;
	public bool isLoading;
	string k;
	float y1;
	float stime;
	bool isCalc;
	// Use this for initialization
	
	void Start () {
		isLoading = true;
		stime=Time.time;
		StartCoroutine("LoadLevel");
		if(Global.LANGUAGE==2)
		{
		(GameObject.Find ("preload_eng").GetComponent<GUITexture> ()).enabled=true;
		}
	}
	
	
	void Update () {
	}
	void OnGUI ()
	{
	
		if (async!=null) { if (isLoading) {
				// At progress 0.5 the bar's x-scale is 0.368 and its x-position is 0.335.
				GameObject.Find ("p2").transform.localScale=new Vector3(0.02f,0.05f,1)+new Vector3(async.progress*0.696f,0,0);
				GameObject.Find ("p2").transform.position=new Vector3(0.16f,0.94f,4)+new Vector3(async.progress*0.35f,0,0);
			}
				if(async.progress*100>50)
				{
				// isCalc makes sure Global.FPS is written only once per load.
				if(!isCalc)
				{
			isCalc=true;
			Global.FPS=Time.time-stime;
					}
				}
				}
	}
	IEnumerator LoadLevel() {
		if(Global.GameType==1)
		{
	       async = Application.LoadLevelAsync("1green");
		}
		if(Global.GameType==2)
		{
			async = Application.LoadLevelAsync("1lgreen");
		}
		if(Global.GameType==3)
		{
			async = Application.LoadLevelAsync("1blue");
		}
		if(Global.GameType==4)
		{
			async = Application.LoadLevelAsync("1dblue");
		}
		while (!async.isDone) {
	              yield return null;
				}
			isLoading = false;
	      yield return async;
		}
	
}
