/*
 * Global game state lives in one static class that any script can reach without holding a
 * reference. It has two kinds of member. The plain static fields at the top live only in memory
 * for the current run. The properties are thin wrappers over Unity's PlayerPrefs, each tied to a
 * fixed key. Every read and write of a property goes straight to PlayerPrefs with no cached copy,
 * so changes carry over between sessions once Unity saves its preferences.
 */
using UnityEngine;

public static class Global
{
    /// <summary>
    /// These fields are process-wide flags shared by every caller. Their initializers run when the
    /// class is first used, so they start over each time the application starts instead of being
    /// read from storage. isPlaying starts true, and the rest start false or 0.
    /// </summary>
    public static bool   isTerCol      = false;
    public static bool   ArrTerCol     = false;
    public static bool   isEnemyCol    = false;
    public static bool   isDead        = false;
    public static float  KillTime      = 0f;
    public static bool isPlaying = true;
    /// <summary>
    /// Each int property reads its key on every get. A key that was never set gives 0, so a fresh
    /// install starts with zero gold and every option at 0. A compound update such as GOLD += 50 is
    /// a separate GetInt followed by a SetInt; with a stored 100 it writes 150.
    /// </summary>
    public static int GOLD_PURCHAISING
    {
        get { return PlayerPrefs.GetInt("GOLD_PURCHAISING"); }
        set { PlayerPrefs.SetInt("GOLD_PURCHAISING", value); }
    }
    /// <summary>
    /// GOLD is stored under its own key, apart from GOLD_PURCHAISING, so writing one never changes
    /// the other.
    /// </summary>
    public static int  GOLD
    {
        get {return PlayerPrefs.GetInt("GOLD");}
        set {PlayerPrefs.SetInt("GOLD", value);}
    }
    public static int  Suit
    {
        get {return PlayerPrefs.GetInt("Suit");}
        set {PlayerPrefs.SetInt("Suit", value);}
    }
    public static int  Mask
    {
        get {return PlayerPrefs.GetInt("Mask");}
        set {PlayerPrefs.SetInt("Mask", value);}
    }
    public static int  Fins
    {
        get {return PlayerPrefs.GetInt("Fins");}
        set {PlayerPrefs.SetInt("Fins", value);}
    }
    public static int  Equipment
    {
        get {return PlayerPrefs.GetInt("Equipment");}
        set {PlayerPrefs.SetInt("Equipment", value);}
    }
    public static int  PGun
    {
        get {return PlayerPrefs.GetInt("PGun");}
        set {PlayerPrefs.SetInt("PGun", value);}
    }
    public static int  AGun
    {
        get {return PlayerPrefs.GetInt("AGun");}
        set {PlayerPrefs.SetInt("AGun", value);}
    }
    public static int Ads
    {
        get { return PlayerPrefs.GetInt("Ads"); }
        set { PlayerPrefs.SetInt("Ads", value); }
    }
    public static int DeathCnt
    {
        get {return PlayerPrefs.GetInt("DeathCnt");}
        set {PlayerPrefs.SetInt("DeathCnt", value);}
    }

    /// <summary>
    /// The float properties use GetFloat and SetFloat, and a missing key reads as 0f. A value
    /// written through SetFloat must be read back with GetFloat, because PlayerPrefs keys are
    /// typed.
    /// </summary>
    public static float FPS
    {
        get {return PlayerPrefs.GetFloat("FPS");}
        set {PlayerPrefs.SetFloat("FPS", value);}
    }
    public static int lic2
    {
        get {return PlayerPrefs.GetInt("lic1");}
        set {PlayerPrefs.SetInt("lic1", value);}
    }
    public static int lic3
    {
        get {return PlayerPrefs.GetInt("lic2");}
        set {PlayerPrefs.SetInt("lic2", value);}
    }
    public static int lic4
    {
        get {return PlayerPrefs.GetInt("lic3");}
        set {PlayerPrefs.SetInt("lic3", value);}
    }
    public static int  GraphicsSet
    {
        get {return PlayerPrefs.GetInt("GraphicsSet");}
        set {PlayerPrefs.SetInt("GraphicsSet",value);}
    }
    public static int  Graphics
    {
        get {return PlayerPrefs.GetInt("Graphics");}
        set {PlayerPrefs.SetInt("Graphics",value);}
    }
    public static int  FishCnt
    {
        get {return PlayerPrefs.GetInt("FishCnt");}
        set {PlayerPrefs.SetInt("FishCnt",value);}
    }
    
    public static float  WaterLevel
    {
        get {return PlayerPrefs.GetFloat("WaterLevel");}
        set {PlayerPrefs.SetFloat("WaterLevel",value);}
    }
    public static float  TimeWater
    {
        get {return PlayerPrefs.GetFloat("TimeWater");}
        set {PlayerPrefs.SetFloat("TimeWater",value);}
    }
    /// <summary>
    /// KilledEnemy goes through GetString and SetString, while KilledEnemyCost sits in its own
    /// float key. Each one is read and written independently of the other.
    /// </summary>
    public static string  KilledEnemy
    {
        get {return PlayerPrefs.GetString("KilledEnemy");}
        set {PlayerPrefs.SetString("KilledEnemy",value);}
    }
    public static float  KilledEnemyCost
    {
        get {return PlayerPrefs.GetFloat("KilledEnemyCost");}
        set {PlayerPrefs.SetFloat("KilledEnemyCost",value);}
    }
    public static int NeedHelp
    {
        get {return PlayerPrefs.GetInt("NeedHelp");}
        set {PlayerPrefs.SetInt("NeedHelp",value);}
    }
    public static int AllowLevel
    {
        get {return PlayerPrefs.GetInt("AllowLevel");}
        set {PlayerPrefs.SetInt("AllowLevel",value);}
    }
    /// <summary>
    /// MONEY is a key separate from GOLD, so spending from one leaves the other as it is.
    /// </summary>
    public static int  MONEY
    {
        get {return PlayerPrefs.GetInt("MONEY");}
        set {PlayerPrefs.SetInt("MONEY",value);}
    }
    public static int  LANGUAGE
    {
        get {return PlayerPrefs.GetInt("LANGUAGE");}
        set {PlayerPrefs.SetInt("LANGUAGE",value);}
    }
    /// <summary>
    /// SND, SFX and Vibration are plain ints under their own keys, and an unset key reads as 0.
    /// Callers decide what each stored number means, since nothing here limits the range.
    /// </summary>
    public static int  SND
    {
        get {return PlayerPrefs.GetInt("SND");}
        set {PlayerPrefs.SetInt("SND",value);}
    }
    public static int  SFX
    {
        get {return PlayerPrefs.GetInt("SFX");}
        set {PlayerPrefs.SetInt("SFX",value);}
    }
    public static int  Vibration
    {
        get {return PlayerPrefs.GetInt("Vibration");}
        set {PlayerPrefs.SetInt("Vibration",value);}
    }
    public static int  GunSpeed
    {
        get {return PlayerPrefs.GetInt("GunSpeed");}
        set {PlayerPrefs.SetInt("GunSpeed",value);}
    }
    public static int  blood
    {
        get {return PlayerPrefs.GetInt("blood");}
        set {PlayerPrefs.SetInt("blood",value);}
    }
    /// <summary>
    /// GameType is an unconstrained int like the rest. Any value a caller writes is stored and
    /// returned as it is.
    /// </summary>
    public static int  GameType
    {
        get {return PlayerPrefs.GetInt("GameType");}
        set {PlayerPrefs.SetInt("GameType",value);}
    }
}
