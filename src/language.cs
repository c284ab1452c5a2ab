/*
 * Lets the player pick a language: two invisible buttons store 2 or 1 in Global.LANGUAGE, which
 * other screens read to switch on English overlays, and then open the menu scene.
 */
using UnityEngine;

public class language : MonoBehaviour {
    public AudioSource check;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape quits the application here rather than returning to the menu.
            Application.Quit();
        } 
        GameObject.Find("money").GetComponent<GUIText>().fontSize = Screen.height / 12;
        GameObject.Find("money").GetComponent<GUIText>().text = Global.MONEY + "$";
	}
	void OnGUI () {
	    GUI.color = new Color(0,0,0,0);
	    float x = Screen.width*362/1179, y = Screen.height*218/664, w = Screen.width*420/1179, h = Screen.height*135/664;
        if(GUI.Button(new Rect(x,y,w,h),""))
        {
          Global.LANGUAGE = 2;
          // The click sound plays regardless of Global.SFX on this screen.
          check.Play();
          Application.LoadLevel("menu");
        }

        x = Screen.width * 362 / 1179; y = Screen.height * 383 / 664; w = Screen.width * 420 / 1179; h = Screen.height * 125 / 664;
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            Global.LANGUAGE = 1;
            check.Play();
            Application.LoadLevel("menu");
        }
	}
}
