/*
 * Drives the menu and in-level windows: language choice, main menu, help, the congratulation
 * windows and Google Play Games sign-in and leaderboard. Start initializes the games service and
 * copies window references into SharedWindows for other scripts. It sets the ads flag and asks for
 * a language while none is chosen. Update auto-hides the congratulation windows three seconds
 * after they appear and shows or hides the sign-out button. Button methods switch scenes or toggle
 * windows. Sign-in results arrive through GPGManager events subscribed in OnEnable and removed in
 * OnDisable.
 */
using UnityEngine;
using Prime31;
using UnityEngine.UI;


public class btn_wnd : MonoBehaviour {
	public GameObject wndCong1;
	public GameObject wndCong2;
	public GameObject wndSorry;
    public GameObject IcoArrow;


	public GameObject help;

	public GameObject wndLang;
    public GameObject wndMenu;
    public AudioSource check;
    /// <summary>
    /// Each window has a deadline and an armed flag; the flag makes the deadline be set only once
    /// per showing.
    /// </summary>
    private float wndCt1 = 0;
    private float wndCt2 = 0;
    private bool wndCb1 = false;
    private bool wndCb2 = false;
    private string leaderboardID = "YOUR_LEADERBOARD_ID";

    // Use this for initialization
    void Start () {
        PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true);

        // Stored in SharedWindows so attacdetect can open wndCong2 without a scene lookup.
        SharedWindows.IcoArrow = IcoArrow;
        SharedWindows.wndCong1 = wndCong1;
        SharedWindows.wndCong2 = wndCong2;
        SharedWindows.wndSorry = wndSorry;
        // Ads is turned on only when Global.GOLD is 0.
        Global.Ads = 0;
		if (Global.GOLD == 0) {
			Global.Ads = 1;
		}
		// LANGUAGE stays 0 until btnlang1 or btnlang2 sets 2 or 1, so the language window appears
		// until a choice is made, and money is raised to at least 20.
		if (Global.LANGUAGE == 0) {
			if (Global.MONEY < 20) {
				Global.MONEY = 20;
			}
			wndLang.SetActive(true);
		}
		if (Application.loadedLevelName == "menu") {
			ShowMenu();
		}
    }
	
	// Update is called once per frame
	void Update () {
		if (Application.loadedLevelName == "1green") {
			if (help.activeSelf) {
				if (Input.GetKey(KeyCode.Mouse0)) {
					help.SetActive(false);
				}
			}
			// On the first frame the window is seen active, its deadline is set three seconds
			// ahead.
			if (wndCong1.activeSelf && !wndCb1) {
				wndCb1 = true;
				wndCt1 = Time.time + 3f;
			}
			// The window closes on whichever comes first: being hidden elsewhere or passing its
			// deadline. Shown at t=10, it closes on the first frame after t=13.
			if ((!wndCong1.activeSelf && wndCb1) || (Time.time > wndCt1 && wndCb1)) {
				wndCb1 = false;
				wndCong1.SetActive(false);
			}
			if (wndCong2.activeSelf && !wndCb2) {
				wndCb2 = true;
				wndCt2 = Time.time + 3f;
			}
			if ((!wndCong2.activeSelf && wndCb2) || (Time.time > wndCt2 && wndCb2)) {
				wndCb2 = false;
				wndCong2.SetActive(false);
			}
		}
        // While signed in, the button shows a logout sprite for the current language; comparing
        // sprite names avoids reloading the sprite every frame.
        if(wndMenu.activeSelf && PlayGameServices.isSignedIn()) { 
            GameObject.Find("btnlng2 (4)").GetComponent<Image>().enabled = true;
         
            if ((Global.LANGUAGE == 1) && (GameObject.Find("btnlng2 (4)").GetComponent<Image>().sprite.name != "logout_ru"))
            {
                GameObject.Find("btnlng2 (4)").GetComponent<Image>().sprite = Resources.Load<Sprite>("logout_ru");
            }
            if ((Global.LANGUAGE == 2) && (GameObject.Find("btnlng2 (4)").GetComponent<Image>().sprite.name != "logout_eng"))
            {
                GameObject.Find("btnlng2 (4)").GetComponent<Image>().sprite = Resources.Load<Sprite>("logout_eng");
            }
        }
        if (wndMenu.activeSelf && !PlayGameServices.isSignedIn()) { GameObject.Find("btnlng2 (4)").GetComponent<Image>().enabled = false; }
		
	}



	/// <summary>
	/// FindGameObjectsWithTag returns only active objects, so this hides every open window tagged
	/// "wnd".
	/// </summary>
	public void btnOk() {
		GameObject[] golist = GameObject.FindGameObjectsWithTag ("wnd");
		foreach (GameObject go in golist) {
			go.SetActive(false);
		}
	}


	public void btnlang1()
	{
		Global.LANGUAGE = 2; //eng
        // A click sound plays only when Global.SFX is 0; the same check guards each button below.
        if (Global.SFX == 0) { check.Play(); }
		wndLang.SetActive(false);
        
	}

	public void btnlang2()
	{
		Global.LANGUAGE = 1; //ru
        if (Global.SFX == 0) { check.Play(); }
		wndLang.SetActive(false);
        
	}

	public void ShowMenu() {
		wndMenu.SetActive(true);
		GameObject.Find("menu_money").GetComponent<Text>().text = Global.MONEY + "$";
		if (Global.LANGUAGE == 2) { //eng
			wndMenu.GetComponent<Image>().sprite = Resources.Load<Sprite>("menu_eng");
		} else { //ru
			wndMenu.GetComponent<Image>().sprite = Resources.Load<Sprite>("menu_ru");
		}
        
	}

	public void onPlay() {
        if (Global.SFX == 0) { check.Play(); }
        wndMenu.SetActive(false);
        
	}

	public void onExit() {
        if (Global.SFX == 0) { check.Play(); }
        Application.Quit();
        
		
	}

	public void onShop() {
        if (Global.SFX == 0) { check.Play(); }
        Application.LoadLevel("shop");
        
	}

	public void onSettings() {
		if (Global.SFX == 0) { check.Play(); }
        Application.LoadLevel("options");
        
	}

	public void btnHelp() {
		help.SetActive(true);
		if (Global.LANGUAGE == 2) { //eng
			help.GetComponent<Image>().sprite = Resources.Load<Sprite>("help_eng");
		} else {
			help.GetComponent<Image>().sprite = Resources.Load<Sprite>("help_ru");
		}
	}

    /// <summary>
    /// Toggles the session: authenticate when signed out, sign out when signed in.
    /// </summary>
    public void Login()
    {
        if (Global.SFX == 0) { check.Play(); }
        if (!PlayGameServices.isSignedIn())
        {
            PlayGameServices.authenticate();
        }
        else {
            PlayGameServices.signOut();
        }

    }

    public void SubmitRating() {
        // Submits the score kept under the "rating" preference.
        PlayGameServices.submitScore(leaderboardID,PlayerPrefs.GetInt("rating"));
   
    }

    /// <summary>
    /// When signed out, this only starts sign-in, so a second press is needed to open the
    /// leaderboard.
    /// </summary>
    public void GetRating() {
        if (Global.SFX == 0) { check.Play(); }
        if (!PlayGameServices.isSignedIn())
        {
            PlayGameServices.authenticate();
        }
        else {
            PlayGameServices.showLeaderboard(leaderboardID);
        
        }
    }

    public void onMap() {
        if (Global.SFX == 0) { check.Play(); }
        Application.LoadLevel("map");
    }

    /// <summary>
    /// Runs after a successful sign-in and requests all-time scores for the leaderboard.
    /// </summary>
    private void authenticationSucceededEvent(string param)
    {
        PlayGameServices.loadScoresForLeaderboard(leaderboardID, GPGLeaderboardTimeScope.AllTime, false, false);
    }

    void loadCurrentPlayerLeaderboardScoreSucceededEvent(GPGScore score)
    {
        Utils.logObject(score); // convert the score object to a Dictionary of objects and send to the console
        
        // The greeting is written only while the menu is open and only for LANGUAGE 1 or 2.
        if (wndMenu.activeSelf && Global.LANGUAGE == 2)
        {
            GameObject.Find("hi").GetComponent<Text>().text = "Hi " + score.displayName + "! Your rank is: " + score.rank;
        }
        if (wndMenu.activeSelf && Global.LANGUAGE == 1)
        {
            GameObject.Find("hi").GetComponent<Text>().text = "Привет "+ score.displayName + "! твой рейтинг: " + score.rank;
        }
    }


    void OnEnable()
    {
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;


        GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent += loadCurrentPlayerLeaderboardScoreSucceededEvent;
    }


    /// <summary>
    /// The GPGManager events are static, so handlers are removed here to stop calls into a disabled
    /// or destroyed component.
    /// </summary>
    void OnDisable()
    {
        // Remove all event handlers
        GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent -= loadCurrentPlayerLeaderboardScoreSucceededEvent;
    }

}
