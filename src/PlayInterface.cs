/*
 * Scales GUITexture icons by screen width against an 800 pixel base and can send a resume message
 * to every GameObject. AlignIco stores the scaled size in w and h, and IcoHookPos reads them, so
 * AlignIco must run first for the same icon.
 */
using UnityEngine;

public class PlayInterface :  MonoBehaviour
{
    float x;
    float y;
    public double scale;
    float w;
    float h;
    int defaultS = 800;
	
    float x1;
    float y1;

    void Start()
    {
        // A 1600 pixel wide screen gives 2.0.
        scale = (double) Screen.width/defaultS;



        SoundIsPlaying();
    }
		
		

    void Update()
    {
    }

    void OnGUI()
    {
    }

    void AlignIco(string IcoName)
    {
        w = GameObject.Find(IcoName).GetComponent<GUITexture>().pixelInset.width;
        h = GameObject.Find(IcoName).GetComponent<GUITexture>().pixelInset.height;
        w = (float) (scale*w);
        h = (float) (scale*h);
        GameObject.Find(IcoName).GetComponent<GUITexture>().pixelInset = new Rect(
            GameObject.Find(IcoName).GetComponent<GUITexture>().pixelInset.x,
            GameObject.Find(IcoName).GetComponent<GUITexture>().pixelInset.y, w, h);
    }

    void IcoHookPos(string IcoName)
    {
        // Places the icon in viewport units near the top-right, e.g. w 128 on a 1600 wide screen
        // gives x = 1 - 256/1600 = 0.84.
        GameObject.Find(IcoName).GetComponent<GUITexture>().transform.position =
            new Vector3((float) (1d - 2d*w/Screen.width), (float) (1d - h/(double) Screen.height),
                GameObject.Find(IcoName).GetComponent<GUITexture>().transform.position.z);
    }

    bool SoundIsPlaying()
    {

        return false;
    }

    void OnResume()
    {
        Object[] gos = FindObjectsOfType(typeof (GameObject));
        // DontRequireReceiver lets objects without an OnResumeGame handler be passed over without
        // an error.
        foreach (GameObject go in gos)
            go.SendMessage("OnResumeGame", SendMessageOptions.DontRequireReceiver);
    }
}
