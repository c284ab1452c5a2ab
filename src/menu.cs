/*
 * Main menu: Start raises money to a floor, shows the English overlay and plays music as the
 * settings allow, and may switch on ads; invisible buttons then open the map, shop, options or
 * help scenes, or quit the application.
 */
using UnityEngine;

public class menu : MonoBehaviour {
    
	// Use this for initialization
    public AudioSource check;
    public AudioSource music;
	void Start () {

        // Money below 20 is topped up to 20 every time the menu scene starts.
        if (Global.MONEY < 20) { Global.MONEY = 20; }

        if (Global.LANGUAGE == 2)
        { GameObject.Find("Menu_eng").GetComponent<GUITexture>().enabled = true; }
        if (Global.SFX == 0) { music.Play(); }

        // Ads are switched on only for a player with no gold and only while Global.Ads is 0;
        // setting it to 1 lets the gold shop later disable them.
        if (Global.Ads == 0 && Global.GOLD == 0)
        { AdvertisementHandler.EnableAds(); Global.Ads = 1; }
	}
    void OnGUI()
    {
       
        GUI.color = new Color(0, 0, 0, 0);
        float x = Screen.width * 40 / 1179, y = Screen.height * 143 / 664, w = Screen.width * 250 / 1179, h = Screen.height * 115 / 664;
       
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Application.LoadLevel("map");
        }

        y = Screen.height * 296 / 664;  
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Application.LoadLevel("shop");
        }

        x = Screen.width * 40 / 1179; y = Screen.height * 466 / 664; w = Screen.width * 114 / 1179; h = Screen.height * 114 / 664;
        // Escape is tested inside OnGUI, so it quits from the menu just like the quit button.
        if (GUI.Button(new Rect(x, y, w, h), "")||Input.GetKeyDown(KeyCode.Escape))
        {
            if (Global.SFX == 0) { check.Play(); }
            Application.Quit();
        }
        // The options button reuses the quit button's row and size, shifted right.
        x = Screen.width * 178 / 1179; 
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            print("options button");
            Application.LoadLevel("options");
        }
        x = Screen.width * 1053 / 1179; y = Screen.height * 21 / 664; w = Screen.width * 93 / 1179; h = Screen.height * 93 / 664;//help
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Application.LoadLevel("help");
        }


            
    }
    void Update()
    {
        
    }
}
