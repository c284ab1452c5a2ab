/*
 * Chooses a game mode and sells monthly access to three paid modes. Start reads the current
 * calendar month; each paid-mode button lets the player in free when that month equals the stored
 * licence month or the month after it, and otherwise charges a fixed price from Global.MONEY and
 * stores the current month as the new licence month. The chosen mode is written to Global.GameType
 * before the preloader scene loads. Update shows an unlocked badge for each mode whose licence is
 * current, picking the texture by language.
 */
using UnityEngine;
using System;
public class map : MonoBehaviour {
    public AudioSource wrong;
    public AudioSource check;
    /// <summary>
    /// Current month, 1 to 12, parsed from DateTime.Now in Start and reused by OnGUI and Update.
    /// </summary>
    int curmonth;
	// Use this for initialization
	void Start () {
	    if(Global.LANGUAGE==2)
        {GameObject.Find("Menu_eng").GetComponent<GUITexture>().enabled = true;}
        // A licence month of 0 becomes 100, which neither a month nor a month plus one can equal,
        // so an unset licence always falls through to the paid branch.
        if(Global.lic2==0)
        {Global.lic2=100;}
        if(Global.lic3==0)
        {Global.lic3=100;}
        if(Global.lic4==0)
        {Global.lic4=100;}
        curmonth = Int32.Parse(System.DateTime.Now.ToString("MM"));
	}
	void OnGUI () {
        GUI.color = new Color(0,0,0,0);
	    // Mode 1 needs no licence or money and loads straight away.
	    float x = Screen.width*40/1179, y = Screen.height*152/664, w = Screen.width*463/1179, h = Screen.height*198/664;
        if(GUI.Button(new Rect(x,y,w,h),""))
        {
           if (Global.SFX == 0) { check.Play(); }
         Global.GameType = 1;
         Application.LoadLevel("preloader");
        }
        x = Screen.width * 591 / 1179; y = Screen.height * 152 / 664; w = Screen.width * 463 / 1179; h = Screen.height * 198 / 664;
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            // A licence bought in month 5 is honoured in months 5 and 6; one bought in December
            // (12) matches only month 12, since 13 never occurs.
            if (curmonth == Global.lic2 || curmonth == Global.lic2+1)
            {
                if (Global.SFX == 0) { check.Play(); }
                 Global.GameType = 2;
                 Application.LoadLevel("preloader");
            }

            else if (Global.MONEY - 90 >= 0) {
                if (Global.SFX == 0) { check.Play(); }
                Global.GameType = 2;
                    Global.MONEY -= 90;
                    // After paying, money is raised back to the gold total if it fell below it:
                    // MONEY 100 and GOLD 50 gives 10 after the charge, then 50.
                    if (Global.GOLD > Global.MONEY) { Global.MONEY = Global.GOLD; }
                    // Storing the current month starts a new two-month window for this mode.
                    Global.lic2 = curmonth;
                    Application.LoadLevel("preloader");
                }
                else
                {
                    
                    // With too little money only the error sound plays and the scene stays.
                    if (Global.SFX == 0) { wrong.Play(); }
                }
            
        }
        x = Screen.width * 40 / 1179; y = Screen.height * 385 / 664; w = Screen.width * 463 / 1179; h = Screen.height * 198 / 664;
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            // Same licence and payment flow as mode 2, using lic3 and a price of 490.
            if (curmonth == Global.lic3 || curmonth == Global.lic3 + 1)
            {
                if (Global.SFX == 0) { check.Play(); }
                 Global.GameType = 3;
                 Application.LoadLevel("preloader");
            }

            else if (Global.MONEY - 490 >= 0)
            {
                if (Global.SFX == 0) { check.Play(); }
                Global.GameType = 3;
                Global.MONEY -= 490;
                if (Global.GOLD > Global.MONEY) { Global.MONEY = Global.GOLD; }
                Global.lic3 = curmonth;
                Application.LoadLevel("preloader");
            }
            else
            {
                if (Global.SFX == 0) { wrong.Play(); }
            }
        }
        x = Screen.width * 591 / 1179; y = Screen.height * 385 / 664; w = Screen.width * 463 / 1179; h = Screen.height * 198 / 664;
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            // Same flow again for mode 4, using lic4 and a price of 990.
            if (curmonth == Global.lic4 || curmonth == Global.lic4 + 1)
            {
                if (Global.SFX == 0) { check.Play(); }
                Global.GameType = 4;
                 Application.LoadLevel("preloader");
            }

            else if (Global.MONEY - 990 >= 0)
            {
                if (Global.SFX == 0) { check.Play(); }
                Global.GameType = 4;
                Global.MONEY -= 990;
                if (Global.GOLD > Global.MONEY) { Global.MONEY = Global.GOLD; }
                Global.lic4 = curmonth;
                Application.LoadLevel("preloader");
            }
            else
            {
                if (Global.SFX == 0) { wrong.Play(); }
            }
        }
        // This bottom-right button and the top one below both return to the menu scene.
        x = Screen.width * 975 / 1179; y = Screen.height * 582 / 664; w = Screen.width * 204 / 1179; h = Screen.height * 82 / 664;
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            
       Application.LoadLevel("menu");
        }

        x = Screen.width * 639 / 1179; y = Screen.height * 22 / 664; w = Screen.width * 93 / 1179; h = Screen.height * 94 / 664;//back
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Application.LoadLevel("menu");
        }

        x = Screen.width * 1053 / 1179; y = Screen.height * 21 / 664; w = Screen.width * 93 / 1179; h = Screen.height * 93 / 664;//help
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Application.LoadLevel("help");
        }
	}
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.Escape))
        {   

            
            if (Global.SFX == 0) { check.Play(); }
            Application.LoadLevel("menu"); 
            
        }
        // Badges are only switched on, never off, and the lookups run every frame; lic4 drives the
        // a3 textures, lic3 the a2 ones and lic2 the a1 ones.
        if (curmonth==Global.lic4 || curmonth == Global.lic4+1)
        {
            if(Global.LANGUAGE==2)
            {GameObject.Find("a3e").GetComponent<GUITexture>().enabled = true;}
            else
            {GameObject.Find("a3r").GetComponent<GUITexture>().enabled = true;}
        }
        if (curmonth==Global.lic3 || curmonth == Global.lic3+1)
        {
            if(Global.LANGUAGE==2)
            {GameObject.Find("a2e").GetComponent<GUITexture>().enabled = true;}
            else
            {GameObject.Find("a2r").GetComponent<GUITexture>().enabled = true;}
        }
        if (curmonth==Global.lic2 || curmonth == Global.lic2+1)
        {
            if(Global.LANGUAGE==2)
            {GameObject.Find("a1e").GetComponent<GUITexture>().enabled = true;}
            else
            {GameObject.Find("a1r").GetComponent<GUITexture>().enabled = true;}
        }
        // Refreshes the money label text and scales its font to one twelfth of the screen height.
        GameObject.Find("money").GetComponent<GUIText>().text = Global.MONEY + "$"; GameObject.Find("money").GetComponent<GUIText>().fontSize =  Screen.height/12;


	}
}
