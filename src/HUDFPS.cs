/*
 * Averages the frame rate over short intervals and uses how often it was fast or very slow to set,
 * and later lower, the global graphics level. The first choice is made once, after deltatime
 * seconds. It is saved in the "GraphicsSet" preference so later runs skip it.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	private bool  debugMode;
    public  float  updateInterval = 0.5f;

    private float accum   = 0f; // FPS accumulated over the interval
    private int   frames  = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    /// <summary>
    /// Seconds of play after which graphics checks may run; each check moves it interval seconds
    /// ahead.
    /// </summary>
    public  float deltatime = 3f;
	private int lev = 1;
	private int interval = 3;
	private int cnt = 0;
	private bool GroundDisabled;
	private float above20 = 0;
	private float above40 = 0;
	private float m40 = 0;
	private float m50 = 0;
	private float alert = 0;
	private int GraphicsSet;
	private int sumcnt = 0;
	
		void  Start()
	{
		if( !GetComponent<UnityEngine.UI.Text>() )
		{
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
		GraphicsSet = PlayerPrefs.GetInt("GraphicsSet");
	}
	
    void  Update()
	{
		
	timeleft -= Time.deltaTime;
    // Each frame adds its own rate, e.g. timeScale 1 and deltaTime 0.02 adds 50; a zero deltaTime
    // adds nothing but still counts as a frame.
    accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;
    frames++;
 
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            // display two fractional digits (f2 format)
            float fps = accum/frames;
            string format = System.String.Format("{0:F2} FPS",fps);
            timeleft = updateInterval;
			if(fps < 4) alert++;
			if(fps < 10) cnt++;
            if(fps > 20) above20++;
			if(fps > 40) above40++;
			sumcnt++;
			if(Time.time > deltatime && GraphicsSet == 0 && Global.Graphics == 0)
			{
				print("HUDFPS initiate gamespace первичная установка: "+Global.Graphics);
				GraphicsSet = 1;
				PlayerPrefs.SetInt("GraphicsSet", 1);
				// More than 80% of intervals above 20 FPS gives level 1, e.g. 5 of 6 is 0.83; the
				// 40 FPS test runs second, so it can raise this to 2.
				if(above20/sumcnt > 0.8f) Global.Graphics = 1;
				if(above40/sumcnt > 0.8f) Global.Graphics = 2;
				GameObject.Find("diver").GetComponent<GameSpace4>().Start();
			}
			
			if(Time.time > deltatime  && Global.Graphics > 0)
			{
				// Over 80% of intervals below 4 FPS since the last check clears decor and enemies
				// and drops the level by one.
				if(alert/sumcnt > 0.8f)
				{
				GameObject[] go = GameObject.FindGameObjectsWithTag("decor");	
				foreach(GameObject item in go)
				{
					Destroy(item);
				}
				GameObject[] ge = GameObject.FindGameObjectsWithTag("Enemy");	
				foreach(GameObject item in ge)
				{
					Destroy(item);
				}
				if(Global.Graphics == 2) Global.Graphics = 1;
				else Global.Graphics = 0;
				GameObject.Find("diver").GetComponent<GameSpace4>().InitiateObj(2);
				}
				
				deltatime = Time.time + interval;
				alert = 0;
				sumcnt = 0;
				
			}
			if(debugMode) GetComponent<UnityEngine.UI.Text>().text = format +" : "+cnt;
            accum = 0f;
			frames = 0;
		}
	}
}
