/*
 * Runs the gold shop screen: invisible buttons laid over the background art start Google Play
 * in-app purchases of fixed gold packs, and the billing callbacks credit the bought amount to the
 * shared Global balances. Start subscribes the two purchase handlers and OnDestroy removes the
 * same handlers, so leaving and reloading the scene does not leave an old handler attached. A
 * successful purchase is credited first and then consumed, which lets the same pack be bought
 * again. Update keeps the money label in step with Global.MONEY, and Escape returns to the menu
 * scene.
 */
using UnityEngine;

public class gold : MonoBehaviour {
    /// <summary>
    /// Scratch rectangle values recomputed for each button in OnGUI; x1 and y1 act as width and
    /// height for the two menu buttons.
    /// </summary>
    float x, y, w, h;
    float x1, y1;
    public AudioSource check;
	// Use this for initialization
	void Start () {
		GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        // The English overlay is only ever switched on here, so any other language value keeps the
        // default art.
        if(Global.LANGUAGE==2)
        {
        GameObject.Find("gold_eng").GetComponent<GUITexture>().enabled=true;
        }
        
	}
    void OnDestroy()
    {
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
    }
    /// <summary>
    /// Maps a product id to the gold it grants; any unknown id yields 0, which the purchase handler
    /// treats as nothing to credit.
    /// </summary>
    private static int goldAmount(string productId)
    {
        switch (productId)
        {
            case "gold100": return 100;
            case "gold300": return 300;
            case "gold1000": return 1000;
            case "gold2000": return 2000;
            case "gold5000": return 5000;
            case "gold100000": return 100000;
            default: return 0;
        }
    }
    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        if (purchase == null)
        { return; }
        // The amount comes from the product id in the purchase, not from the value the button
        // stored in GOLD_PURCHAISING, so that field is overwritten here with the confirmed pack
        // size.
        int amount = goldAmount(purchase.productId);
        if (amount == 0)
        { return; }
        Global.GOLD_PURCHAISING = amount;
        Global.GOLD += Global.GOLD_PURCHAISING;
        // When gold now exceeds money, the whole gold total is added on top of money: with MONEY
        // 20 and GOLD 100 after a 100 pack, MONEY becomes 120.
        if(Global.GOLD>Global.MONEY)
        {Global.MONEY+=Global.GOLD;}
        // Consuming the product after crediting lets Google Play sell the same pack again;
        // consumePurchaseSucceededEvent does nothing further.
        GoogleIAB.consumeProduct(purchase.productId);
        // Any purchase turns ads off if the menu had switched them on and marked Global.Ads as 1.
        if(Global.Ads==1)
        {AdvertisementHandler.DisableAds();}
    }

    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
  
    }
	void OnGUI () {
        // A fully transparent GUI colour makes the buttons invisible while they still take clicks,
        // so the artwork underneath acts as the button face.
        GUI.color = new Color(0,0,0,0);
        // Rectangles are scaled from a 1179 x 664 reference layout with integer math before the
        // float store: at 800 px wide, x = 800*39/1179 = 26.
        x = Screen.width*39/1179; y = Screen.height*133/664; w = Screen.width*543/1179; h = Screen.height*112/664;
        // Each pack button plays the click sound when SFX is 0, initialises billing again and asks
        // Google Play for the matching product id; gold is credited only later, in
        // purchaseSucceededEvent.
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
              if (Global.SFX == 0) { check.Play(); }
            Global.GOLD_PURCHAISING = 100;
            GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
            GoogleIAB.purchaseProduct("gold100");
        }
        x = Screen.width * 605 / 1179; y = Screen.height * 133 / 664; w = Screen.width * 543 / 1179; h = Screen.height * 112 / 664;
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Global.GOLD_PURCHAISING = 300;
            GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
            GoogleIAB.purchaseProduct("gold300");
        }
        x = Screen.width * 39 / 1179; y = Screen.height * 253 / 664; w = Screen.width * 543 / 1179; h = Screen.height * 112 / 664;//gold1000
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Global.GOLD_PURCHAISING = 1000;
            GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
            GoogleIAB.purchaseProduct("gold1000");
        }
        x = Screen.width * 605 / 1179; y = Screen.height * 253 / 664; w = Screen.width * 543 / 1179; h = Screen.height * 112 / 664;//gold2000
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Global.GOLD_PURCHAISING = 2000;
            GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
            GoogleIAB.purchaseProduct("gold2000");
        }
        x = Screen.width * 39 / 1179; y = Screen.height * 373 / 664; w = Screen.width * 543 / 1179; h = Screen.height * 112 / 664;//gold5000
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Global.GOLD_PURCHAISING = 5000;
            GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
            GoogleIAB.purchaseProduct("gold5000");
        }
        x = Screen.width * 605 / 1179; y = Screen.height * 373 / 664; w = Screen.width * 543 / 1179; h = Screen.height * 112 / 664;//gold 100000
        if (GUI.Button(new Rect(x, y, w, h), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
           Global.GOLD_PURCHAISING = 100000;
           GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
           GoogleIAB.purchaseProduct("gold100000");
        }
        
        //back
        x = Screen.width * 975 / 1179; y = Screen.height * 582 / 664; x1 = Screen.width * 204 / 1179; y1 = Screen.height * 82 / 664;
        // This bottom-right button and the top-right one below both go back to the menu scene.
        if (GUI.Button(new Rect(x, y, x1, y1), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Application.LoadLevel("menu");
        }
        x = Screen.width * 1053 / 1179; y = Screen.height * 21 / 664; x1 = Screen.width * 93 / 1179; y1 = Screen.height * 94 / 664;
        if (GUI.Button(new Rect(x, y, x1, y1), ""))
        {
            if (Global.SFX == 0) { check.Play(); }
            Application.LoadLevel("menu");
        }

        
	}
	// Update is called once per frame
	void Update () {
        // The money label is looked up every frame; its font size follows screen height, so 720 px
        // gives size 60.
        GameObject.Find("money").GetComponent<GUIText>().fontSize = Screen.height / 12;
        GameObject.Find("money").GetComponent<GUIText>().text = Global.MONEY + "$";
        if (Input.GetKeyDown(KeyCode.Escape))
        {


            Application.LoadLevel("menu");


        }
	}
}
