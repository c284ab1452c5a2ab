/*
 * Runs an options screen whose artwork is refreshed every frame from Global settings and whose
 * clicks come from invisible buttons. Update shows or hides GUITexture overlays (off markers, and
 * graphics labels in two language sets), writes the money text, and mirrors the "notice"
 * preference into a UI Image and Text. OnGUI lays transparent buttons over that artwork, placed by
 * scaling a 1179 by 664 layout to the screen. Each click changes a Global value, and the next
 * Update shows the change.
 */
using UnityEngine;
using UnityEngine.UI;


public class Option : MonoBehaviour {
/// <summary>
/// Click sound, played on button presses only while Global.SFX is 0.
/// </summary>
public AudioSource check;
/// <summary>
/// x and y, with x1 and y1 below, hold one button rectangle; OnGUI sets them again before each
/// button.
/// </summary>
float x;
float	y;

float	x1;
float	y1;

	void  Start (){
		
		if(Global.GunSpeed == 0) Global.GunSpeed = 1;
		
	}
	void  Update (){
	
	if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("menu");
	GameObject.Find("money").GetComponent<GUIText>().text = Global.MONEY +"$";
	// Font size follows screen height, e.g. 720 pixels gives 60.
	GameObject.Find("money").GetComponent<GUIText>().fontSize = Screen.height/12;
	
	// SFX 1 means sound is off, so the off marker shows; blood uses the same pattern, while
	// vibration shows its marker at 0.
	if(Global.SFX == 1) GameObject.Find("sound_off").GetComponent<GUITexture>().enabled = true;
	else GameObject.Find("sound_off").GetComponent<GUITexture>().enabled = false;
	
	if(Global.Vibration == 0) GameObject.Find("vibr_off").GetComponent<GUITexture>().enabled = true;
	else GameObject.Find("vibr_off").GetComponent<GUITexture>().enabled = false;
	
	// Any GOLD above 0 shows the ads-off marker, and the gold button in OnGUI then does nothing.
	if(Global.GOLD > 0) GameObject.Find("ads_off").GetComponent<GUITexture>().enabled = true;
	else GameObject.Find("ads_off").GetComponent<GUITexture>().enabled = false;
	
	if(Global.LANGUAGE == 2){
		GameObject.Find("lang_en").GetComponent<GUITexture>().enabled = true;
		GameObject.Find("options_eng").GetComponent<GUITexture>().enabled = true;
	}
	else {
		GameObject.Find("lang_en").GetComponent<GUITexture>().enabled = false;
		
		GameObject.Find("options_eng").GetComponent<GUITexture>().enabled = false;
}

if(Global.blood == 1) GameObject.Find("blood_off").GetComponent<GUITexture>().enabled = true;
else GameObject.Find("blood_off").GetComponent<GUITexture>().enabled = false;

// For Graphics 0, 1 or 2 exactly one of these six labels shows: the plain set when LANGUAGE is not
// 2, the "e" set when it is. Any other Graphics value hides all six.
if(Global.Graphics == 0 && Global.LANGUAGE != 2) GameObject.Find("l1").GetComponent<GUITexture>().enabled = true;
else GameObject.Find("l1").GetComponent<GUITexture>().enabled = false;
if(Global.Graphics == 1 && Global.LANGUAGE != 2) GameObject.Find("m1").GetComponent<GUITexture>().enabled = true;
else GameObject.Find("m1").GetComponent<GUITexture>().enabled = false;
if(Global.Graphics == 2 && Global.LANGUAGE != 2) GameObject.Find("h1").GetComponent<GUITexture>().enabled = true;
else GameObject.Find("h1").GetComponent<GUITexture>().enabled = false;
if(Global.Graphics == 0 && Global.LANGUAGE == 2) GameObject.Find("l1e").GetComponent<GUITexture>().enabled = true;
else GameObject.Find("l1e").GetComponent<GUITexture>().enabled = false;
if(Global.Graphics == 1 && Global.LANGUAGE == 2) GameObject.Find("m1e").GetComponent<GUITexture>().enabled = true;
else GameObject.Find("m1e").GetComponent<GUITexture>().enabled = false;
if(Global.Graphics == 2 && Global.LANGUAGE == 2) GameObject.Find("h1e").GetComponent<GUITexture>().enabled = true;
else GameObject.Find("h1e").GetComponent<GUITexture>().enabled = false;

// A notice value of 1 shows "Off" in white with the image hidden; any other value shows "On",
// including an unset key, which reads as 0.
if(PlayerPrefs.GetInt("notice") == 1)
		{
			GameObject.Find("Image").GetComponent<UnityEngine.UI.Image>().enabled = false;
			GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "Off";
			GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>().color = Color.white;
		}
		else
		{
			GameObject.Find("Image").GetComponent<UnityEngine.UI.Image>().enabled = true;
			GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "On";
			GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>().color = Color.black;
		}

if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel("menu");
	}
	
	public void ShowNotice()
	{
		// A stored 1 becomes 0, and any other value becomes 1.
		if(PlayerPrefs.GetInt("notice") == 1)
		{
			PlayerPrefs.SetInt("notice", 0);
		}
		else
		{
			PlayerPrefs.SetInt("notice", 1);
		}
	}
	
	void  OnGUI (){
	// Alpha 0 hides every button below, so only their click areas act over the artwork.
	GUI.color = new Color(0,0,0,0);
	// Integer math truncates, e.g. an 800 pixel wide screen gives 800*41/1179 = 27.
	x = Screen.width*41/1179;
	y = Screen.height*122/664;
	x1 = Screen.width*180/1179;
	y1 = Screen.height*94/664;
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
			if(Global.SFX == 0) check.Play();
			if(Global.blood == 0) Global.blood = 1;
			else Global.blood = 0;		
		}
		
	
	x = Screen.width*221/1179;
	y = Screen.height*122/664;
	x1 = Screen.width*198/1179;
	y1 = Screen.height*94/664;
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
			if(Global.SFX == 0) check.Play();
			// Any value other than 1 switches to 1, so repeated clicks alternate between 1 and 2.
			if(Global.LANGUAGE == 1) Global.LANGUAGE = 2; 
			else Global.LANGUAGE = 1;		
		}
		
	x = Screen.width*419/1179;
	y = Screen.height*122/664;
	x1 = Screen.width*252/1179;
	y1 = Screen.height*94/664;
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
			if(Global.SFX == 0) check.Play();
			if(Global.Vibration == 1) Global.Vibration = 0;
			else Global.Vibration = 1;	
			}
		
		x = Screen.width*671/1179;
	y = Screen.height*122/664;
	x1 = Screen.width*219/1179;
	y1 = Screen.height*94/664;
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
			// SFX is toggled before the sound check, so the click plays only when sound is turned
			// back on.
			if(Global.SFX == 0) Global.SFX = 1;
			else Global.SFX = 0;
			if(Global.SFX == 0) check.Play();
		}

		x = Screen.width*890/1179;
	y = Screen.height*122/664;
	x1 = Screen.width*256/1179;
	y1 = Screen.height*94/664;
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
			if(Global.GOLD == 0){
				if(Global.SFX == 0) check.Play();
				Application.LoadLevel("gold");
			}
		}
		
		x = Screen.width*340/1179;
		y = Screen.height*279/664;
		x1 = Screen.width*253/1179;
		y1 = Screen.height*78/664;
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
			if(Global.SFX == 0) check.Play();
			Global.Graphics = 0;
		}
		x = Screen.width*611/1179;
		y = Screen.height*279/664;
		x1 = Screen.width*254/1179;
		y1 = Screen.height*78/664;
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
			if(Global.SFX == 0) check.Play();
			Global.Graphics = 1;
		}
		
x = Screen.width*890/1179;
		y = Screen.height*279/664;
		x1 = Screen.width*256/1179;
		y1 = Screen.height*78/664;
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
			if(Global.SFX == 0) check.Play();
			Global.Graphics = 2;
		}


/////////////////////////const//////////////////////////	
	x = Screen.width*975/1179;
		y = Screen.height*582/664;
		x1 = Screen.width*204/1179;
		y1 = Screen.height*82/664;
		// This bottom-right button and the top one at 635 both return to the menu.
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
		if(Global.SFX == 0) check.Play();
			Application.LoadLevel("menu");
		}
					
		
		x = Screen.width*635/1179;
		y = Screen.height*21/664;
		x1 = Screen.width*93/1179;
		y1 = Screen.height*94/664;
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
			if(Global.SFX == 0) check.Play();
			Application.LoadLevel("menu");
		}
		
		x = Screen.width*1053/1179;
		y = Screen.height*21/664;
		x1 = Screen.width*93/1179;
		y1 = Screen.height*93/664;
		if ( GUI.Button (new Rect ( x,y,x1,y1), "") ){
			if(Global.SFX == 0) check.Play();
			Application.LoadLevel("help");
		}
		
		
		
	}
}
