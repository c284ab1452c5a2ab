/*
 * Shop screen made of invisible buttons laid over a background texture. Button rectangles are
 * scaled from a 1179x664 layout. Top buttons go to the menu, help or gold scenes. Six grid buttons
 * each buy one item with Global.MONEY and set that item's flag to 1. Update shows the money,
 * enables a "ben" or "bru" overlay for each owned item depending on Global.LANGUAGE, and returns
 * to the menu on Escape.
 */
using UnityEngine;

public class shop : MonoBehaviour {
	public AudioSource wrong;
	public AudioSource check;
		float x;
float y;float w;float h;
float x1;
float y1;
	void OnGUI() {
		
		// Zero alpha draws every button below fully transparent, but they still respond to clicks.
		GUI.color= new Color (0,0,0,0);
		
// Screen.width is an int, so this is integer division. A width of 1920 gives 1872000/1179 = 1587.
x=Screen.width*975/1179;
y=Screen.height*582/664;
x1=Screen.width*204/1179;
y1=Screen.height*82/664;
										// Bottom-right back button. Like the other sounds on this
										// screen, the click plays only when Global.SFX is 0.
										if (GUI.Button(new Rect(x,y, x1,y1), string.Empty)) {
		if(Global.SFX==0)
		{check.Play ();}
			Application.LoadLevel("menu");
		}
		
		
		x=Screen.width*307/1179;
		y=Screen.height*22/664;
		x1=Screen.width*93/1179;
		y1=Screen.height*94/664;
		// A second top button that also leads to the menu.
		if (GUI.Button(new Rect(x,y,x1,y1), string.Empty)) {
		if(Global.SFX==0)
		{check.Play ();}
			
			Application.LoadLevel("menu");
		}
		
		
x=Screen.width*1053/1179;
y=Screen.height*21/664;
x1=Screen.width*93/1179;
y1=Screen.height*93/664;
		if (GUI.Button(new Rect(x,y, x1,y1), string.Empty)) {
		if(Global.SFX==0)
		{check.Play ();}
			Application.LoadLevel("help");
		}
		
		x=Screen.width*411/1179;
		y=Screen.height*23/664;
		x1=Screen.width*325/1179;
		y1=Screen.height*92/664;
		// The widest top button opens the "gold" scene.
		if (GUI.Button(new Rect(x,y, x1,y1), string.Empty)) {
		if(Global.SFX==0)
		{check.Play ();}
			Application.LoadLevel("gold");
		}
		
		x=Screen.width*39/1179;
		y=Screen.height*127/664;
		w=Screen.width*356/1179;
		h=Screen.height*198/664;
		if (GUI.Button(new Rect(x,y,w,h), string.Empty)) {
			// Exactly enough money is accepted. After paying, the balance never drops below GOLD:
			// with MONEY 350 and GOLD 200, the suit leaves 50, which is raised to 200.
			if(Global.Suit!=1&&Global.MONEY-300>=0)
			{
				if(Global.SFX==0)
				{check.Play ();}
				Global.MONEY-=300;
				if(Global.GOLD>Global.MONEY)
				{
					Global.MONEY=Global.GOLD;
				}
				Global.Suit=1;
				(GameObject.Find (Global.LANGUAGE==2 ? "ben1" : "bru1").GetComponent<GUITexture> ()).enabled=true;
			}
			else
			{	if(Global.SFX==0)
				{wrong.Play ();
				}
			}
		}
		
		x=Screen.width*412/1179;
		y=Screen.height*127/664;
		w=Screen.width*356/1179;
		h=Screen.height*198/664;
		// Grid columns start at x 39, 412 and 788 and the rows at y 127 and 335. Each cell follows
		// the suit's rule with its own price.
		if (GUI.Button(new Rect(x,y,w,h), string.Empty)) {
			if(Global.Mask!=1&&Global.MONEY-100>=0)
			{
				if(Global.SFX==0)
				{check.Play ();}
				Global.MONEY-=100;
				if(Global.GOLD>Global.MONEY)
				{
					Global.MONEY=Global.GOLD;
				}
				Global.Mask=1;
			}
			else
			{	if(Global.SFX==0)
				{wrong.Play ();
				}
			}
		}
		
		x=Screen.width*788/1179;
		y=Screen.height*127/664;
		w=Screen.width*356/1179;
		h=Screen.height*198/664;
		if (GUI.Button(new Rect(x,y,w,h), string.Empty)) {
			if(Global.Fins!=1&&Global.MONEY-100>=0)
			{
				if(Global.SFX==0)
				{check.Play ();}
				Global.MONEY-=100;
				if(Global.GOLD>Global.MONEY)
				{
					Global.MONEY=Global.GOLD;
				}
				Global.Fins=1;
			}
			else
			{	if(Global.SFX==0)
				{wrong.Play ();
				}
			}
		}
		
		x=Screen.width*39/1179;
		y=Screen.height*335/664;
		w=Screen.width*356/1179;
		h=Screen.height*198/664;
		// At 2000, the most expensive item.
		if (GUI.Button(new Rect(x,y,w,h), string.Empty)) {
			if(Global.Equipment!=1&&Global.MONEY-2000>=0)
			{
				if(Global.SFX==0)
				{check.Play ();}
				Global.MONEY-=2000;
				if(Global.GOLD>Global.MONEY)
				{
					Global.MONEY=Global.GOLD;
				}
				Global.Equipment=1;
			}
			else
			{	if(Global.SFX==0)
				{wrong.Play ();
				}
			}
		}
		
		x=Screen.width*412/1179;
		y=Screen.height*335/664;
		w=Screen.width*356/1179;
		h=Screen.height*198/664;
		if (GUI.Button(new Rect(x,y,w,h), string.Empty)) {
			if(Global.PGun!=1&&Global.MONEY-200>=0)
			{
				if(Global.SFX==0)
				{check.Play ();}
				Global.MONEY-=200;
				if(Global.GOLD>Global.MONEY)
				{
					Global.MONEY=Global.GOLD;
				}
				Global.PGun=1;
			}
			else
			{	if(Global.SFX==0)
				{wrong.Play ();
				}
			}
		}
		
		x=Screen.width*788/1179;
		y=Screen.height*335/664;
		w=Screen.width*356/1179;
		h=Screen.height*198/664;
		if (GUI.Button(new Rect(x,y,w,h), string.Empty)) {
			if(Global.AGun!=1&&Global.MONEY-500>=0)
			{
				if(Global.SFX==0)
				{check.Play ();}
				Global.MONEY-=500;
				if(Global.GOLD>Global.MONEY)
				{
					Global.MONEY=Global.GOLD;
				}
				Global.AGun=1;
			}
			else
			{	if(Global.SFX==0)
				{wrong.Play ();
				}
			}
		}
		
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GameObject.Find ("money").GetComponent<GUIText>().text= Global.MONEY+"$";	
		// Font size follows screen height: 720 pixels gives 60.
		GameObject.Find ("money").GetComponent<GUIText>().fontSize= Screen.height/12;
		// Overlays are only ever enabled here, so owned items stay marked for as long as the scene
		// is open.
		if(Global.LANGUAGE==2)
		{
			
			(GameObject.Find ("shop_eng").GetComponent<GUITexture> ()).enabled=true;
		if(Global.Suit==1)
			{(GameObject.Find ("ben1").GetComponent<GUITexture> ()).enabled=true;}
			if(Global.Mask==1)
			{(GameObject.Find ("ben2").GetComponent<GUITexture> ()).enabled=true;}
			if(Global.Fins==1)
			{(GameObject.Find ("ben3").GetComponent<GUITexture> ()).enabled=true;}
			if(Global.Equipment==1)
			{(GameObject.Find ("ben4").GetComponent<GUITexture> ()).enabled=true;}
			if(Global.PGun==1)
			{(GameObject.Find ("ben5").GetComponent<GUITexture> ()).enabled=true;}
			if(Global.AGun==1)
			{(GameObject.Find ("ben6").GetComponent<GUITexture> ()).enabled=true;}
			
		}
		else
		{			if(Global.Suit==1)
			{(GameObject.Find ("bru1").GetComponent<GUITexture> ()).enabled=true;}
			if(Global.Mask==1)
			{(GameObject.Find ("bru2").GetComponent<GUITexture> ()).enabled=true;}
			if(Global.Fins==1)
			{(GameObject.Find ("bru3").GetComponent<GUITexture> ()).enabled=true;}
			if(Global.Equipment==1)
			{(GameObject.Find ("bru4").GetComponent<GUITexture> ()).enabled=true;}
			if(Global.PGun==1)
			{(GameObject.Find ("bru5").GetComponent<GUITexture> ()).enabled=true;}
			if(Global.AGun==1)
			{(GameObject.Find ("bru16").GetComponent<GUITexture> ()).enabled=true;}}
		// Escape behaves like the back button.
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			if(Global.SFX==0)
			{check.Play ();}
			Application.LoadLevel("menu");}
		
	}
}
