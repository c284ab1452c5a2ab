/*
 * Drives the underwater level scenes through the inherited Game helpers and checks the diver, the
 * fish, the interface windows and the values kept on Global. Each fact opens or loads a scene,
 * feeds it keys, clicks, touches and frame steps, and then asserts on what changed. The static
 * helpers at the top are shared by the facts: Diver and Arrow look their objects up again on every
 * access, Flat measures horizontal distance, and HookCarp sets up the hooked carp that the naming,
 * landing and losing facts start from. The last fact builds its own scene through Host.Scenes
 * instead of opening a level.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Facts that depend on money, language or counters set them in the delegate passed to Open or
/// Load, because Global and PlayerPrefs values are what the scenes read.
/// </summary>
public class LevelTest : Game
{
    /// <summary>
    /// Resolved by name on each access, so it still finds the diver after a fact opens or reloads a
    /// scene.
    /// </summary>
    static GameObject Diver { get { return Find("diver"); } }
    static Vector3 Arrow { get { return Find("arrow").transform.position; } }

    /// <summary>
    /// Distance in the x-z plane with height ignored; for example, (0,5,0) to (3,-2,4) gives
    /// sqrt(9+16) = 5. The harpoon and fish checks use it so that changes in depth do not count.
    /// </summary>
    static float Flat(Vector3 a, Vector3 b) { return Mathf.Sqrt((a.x - b.x) * (a.x - b.x) + (a.z - b.z) * (a.z - b.z)); }

    /// <summary>
    /// Key W with a count of 15; after it the diving fact expects the diver below
    /// Global.WaterLevel, so the harpoon and hook checks that follow run under water.
    /// </summary>
    static void Dive() { Key(KeyCode.W, 15); }

    // Dives and shoots the carp, the second fish on the line of sight, once the ruff is out of it.
    static void HookCarp()
    {
        // Without the +300 z shift the ruff stays in the line, and the carp-named assertions in
        // the callers would see the ruff instead.
        Find("ruff").transform.position += new Vector3(0, 0, 300);
        Dive();
        Key(KeyCode.Z);
        // Stops as soon as KilledEnemy is non-empty, or after 60 frames if nothing is hooked; in
        // that case the callers' carp assertions are what report it.
        for (int i = 0; i < 60 && Global.KilledEnemy == ""; i++) Host.Frame();
    }

    [Fact]
    public void Diving_SwapsTheWaterAndShrinksTheBreathBar()
    {
        Open("1green");
        Dive();
        Assert.True(Diver.transform.position.y < Global.WaterLevel);
        Assert.False(Find("water_top").GetComponent<Renderer>().enabled);
        Assert.True(Find("water_bottom").GetComponent<Renderer>().enabled);
        Assert.True(RenderSettings.fog);
        Assert.Equal("1green", RenderSettings.skybox.name);
        // The limit is 0.36 * 0.9 = 0.324, so after 100 frames of 0.1 s the breath bar's x scale
        // must have dropped below that.
        Frames(100, 0.1f);
        Assert.True(Find("progress").transform.localScale.x < 0.36f * 0.9f);

        float yaw = Diver.transform.eulerAngles.y;
        Key(KeyCode.D, 10);
        // The yaw must grow by exactly 10 degrees, compared to two decimal places.
        Assert.Equal(yaw + 10, Diver.transform.eulerAngles.y, 2);
        // Space with a count of 20 brings the diver back above water: the surface shows again, fog
        // is off and the skybox changes to Sunny2 Skybox.
        Key(KeyCode.Space, 20);
        Assert.True(Find("water_top").GetComponent<Renderer>().enabled);
        Assert.False(RenderSettings.fog);
        Assert.Equal("Sunny2 Skybox", RenderSettings.skybox.name);

        Key(KeyCode.Escape);
        Assert.Equal("menu", Level);
    }

    [Fact]
    public void InLevelMenu_OpensFromTheIconStopsTheBreathClockAndLeads()
    {
        Open("1green", () => { Global.LANGUAGE = 2; Global.MONEY = 40; });
        Dive();
        // The menu icon sits at (330, 60); the same click later reopens the menu to test the
        // pause.
        Click(330, 60);
        var menu = Find("Canvas").GetComponent<btn_wnd>();
        Assert.True(menu.wndMenu.activeSelf);
        Assert.Equal("menu_eng", menu.wndMenu.GetComponent<UnityEngine.UI.Image>().sprite.name);
        // Money is shown with a dollar suffix, so 40 reads "40$".
        Assert.Equal("40$", Text("menu_money"));
        Press("onPlay");
        Assert.False(menu.wndMenu.activeSelf);
        Frames(40, 0.5f);
        // The bar is read after 40 half-second frames, then the menu stays open for 100 more
        // frames of 0.5 s. Equality to two decimals after onPlay shows that the breath clock did
        // not run while the menu was up, and isDead stays false.
        float breath = Find("progress").transform.localScale.x;
        Click(330, 60);
        Frames(100, 0.5f);
        Press("onPlay");
        Assert.Equal(breath, Find("progress").transform.localScale.x, 2);
        Assert.False(Global.isDead);

        Press("btnHelp");
        Assert.True(menu.help.activeSelf);
        Click(10, 10);
        Assert.False(menu.help.activeSelf);

        // Both result windows are forced on so that btnOk can be shown to close both at once.
        menu.wndCong2.SetActive(true);
        menu.wndSorry.SetActive(true);
        Press("btnOk");
        Assert.False(menu.wndCong2.activeSelf || menu.wndSorry.activeSelf);
        // With no button press, wndCong2 must close by itself within 2 frames plus 16 frames of
        // 0.2 s, which is 3.2 s of game time.
        menu.wndCong2.SetActive(true);
        Frames(2);
        Frames(16, 0.2f);
        Assert.False(menu.wndCong2.activeSelf);

        // The level is reopened before every button, so one button's scene change does not carry
        // into the next case.
        foreach (var (button, scene) in new[] { ("onShop", "shop"), ("onSettings", "options"), ("onMap", "map") })
        {
            Open("1green");
            Press(button);
            Assert.Equal(scene, Level);
        }
        Open("1green");
        Press("onExit");
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void FirstRun_AsksTheLanguageAndGivesTwentyMoney()
    {
        // With no setup, opening the menu shows the language window and sets money to 20.
        Open("menu");
        var menu = Find("Canvas").GetComponent<btn_wnd>();
        Assert.True(menu.wndLang.activeSelf);
        Assert.Equal(20, Global.MONEY);
        // The mapping crosses the button numbers: btnlang1 sets LANGUAGE 2, which gives the
        // English texts elsewhere, and btnlang2 sets 1.
        Press("btnlang1");
        Assert.Equal(2, Global.LANGUAGE);
        Assert.False(menu.wndLang.activeSelf);
        Press("btnlang2");
        Assert.Equal(1, Global.LANGUAGE);
    }

    [Fact]
    public void SignIn_GreetsWithNameAndRankAndKeepsTheRating()
    {
        // Each pair is a LANGUAGE value and its expected greeting. Both greetings are built from
        // Environment.UserName with rank 1.
        foreach (var (language, greeting) in new[] { (2, "Hi " + Environment.UserName + "! Your rank is: 1"), (1, "Привет " + Environment.UserName + "! твой рейтинг: 1") })
        {
            Open("menu", () => Global.LANGUAGE = language);
            Press("Login");
            Assert.True(PlayGameServices.isSignedIn());
            Assert.Equal(greeting, Text("hi"));
            // One frame runs before the logout sprite is read, so the check sees the state after
            // that frame's update.
            Host.Frame();
            Assert.Equal(language == 2 ? "logout_eng" : "logout_ru", Find("btnlng2 (4)").GetComponent<UnityEngine.UI.Image>().sprite.name);
            // The rating is written to PlayerPrefs directly; SubmitRating must then store 7 under
            // the user name in the board keyed YOUR_LEADERBOARD_ID.
            PlayerPrefs.SetInt("rating", 7);
            Press("SubmitRating");
            Assert.Equal(7, PlayGameServices.boards["YOUR_LEADERBOARD_ID"][Environment.UserName]);
            // A second Login press signs out, and after a frame the logout image is disabled.
            Press("Login");
            Assert.False(PlayGameServices.isSignedIn());
            Host.Frame();
            Assert.False(Find("btnlng2 (4)").GetComponent<UnityEngine.UI.Image>().enabled);
        }
    }

    [Fact]
    public void Drowning_WarnsThenTakesMoneyBackToGold_RespawnPutsFishBack()
    {
        Load("1green", () => { Global.MONEY = 50; Global.GOLD = 30; Global.LANGUAGE = 2; });
        // Captured before any frame runs, so it is the spawn spot that the respawn must restore.
        Vector3 carpAt = Find("carp").transform.position;
        Host.Frame();
        Dive();
        // Placing the diver 20 units from the carp must make the carp leave carpAt within 5
        // frames, so the final equality proves a real reset.
        Diver.transform.position = carpAt + new Vector3(20, 0, 0);
        Frames(5);
        Assert.NotEqual(carpAt, Find("carp").transform.position);
        // The warnings death1 to death3 may each show only briefly, so every frame's visibility is
        // ORed into warned. The loop ends at death or after 1000 frames of 0.1 s, which is 100 s.
        bool[] warned = new bool[3];
        for (int i = 0; i < 1000 && !Global.isDead; i++)
        {
            Host.Frame(0.1f);
            for (int w = 0; w < 3; w++) warned[w] |= Shown("death" + (w + 1));
        }
        Assert.All(warned, Assert.True);
        Assert.True(Shown("drowned_eng"));
        // Money falls from 50 to 30, the GOLD value set up above.
        Assert.Equal(30, Global.MONEY);
        Assert.Equal(1, Global.DeathCnt);
        Assert.True(Played("shoot"));

        // Clicking at (580, 290) respawns the diver at a fixed height and yaw and puts all three
        // Enemy-tagged fish back.
        Click(580, 290);
        Assert.False(Global.isDead);
        Assert.Equal(883.5482f, Diver.transform.position.y, 3);
        Assert.Equal(288.2329f, Diver.transform.eulerAngles.y, 2);
        Assert.False(Shown("drowned_eng") || Shown("death3"));
        Assert.Equal(carpAt, Find("carp").transform.position);
        Assert.Equal(3, Count("Enemy"));
    }

    [Fact]
    public void FifthDeath_StripsTheGearAndThePasses()
    {
        // DeathCnt starts at 4, so this drowning is the fifth. The 300 frames of 0.5 s (150 s) are
        // what the fact relies on to drown the diver.
        Open("1green", () => { Global.DeathCnt = 4; Global.Mask = 1; Global.AGun = 1; Global.lic2 = 5; });
        Dive();
        Frames(300, 0.5f);
        Assert.True(Global.isDead);
        Assert.Equal(0, Global.Mask + Global.AGun + Global.DeathCnt);
        Assert.Equal(100, Global.lic2);
        Assert.Equal(60, Global.TimeWater);
    }

    [Fact]
    public void Harpoon_FliesUnderWaterOnlyWhenIdleAndComesBackPastRange()
    {
        Open("1green");
        // Above water, Z does not launch: after 5 frames the arrow is still within 0.1 horizontal
        // units of har.
        Key(KeyCode.Z);
        Frames(5);
        Assert.True(Flat(Arrow, Find("har").transform.position) < 0.1f);

        Dive();
        Diver.transform.eulerAngles = new Vector3(0, 90, 0);
        Frames(1);
        Key(KeyCode.Z);
        Assert.True(Find("leska").GetComponent<Renderer>().enabled);
        Assert.True(Played("shoot"));
        Frames(10);
        // After 10 frames the arrow must be 30 to 36 units out. A second Z during flight does not
        // recall it, because the distance keeps growing.
        float flown = Flat(Arrow, Diver.transform.position);
        Assert.InRange(flown, 30, 36);
        Key(KeyCode.Z);
        Assert.True(Flat(Arrow, Diver.transform.position) > flown);
        // 45 more frames carry the arrow past its range. It is then back at har and leska is
        // hidden.
        Frames(45);
        Assert.True(Flat(Arrow, Find("har").transform.position) < 0.1f);
        Assert.False(Find("leska").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void Harpoon_ATouchInTheFireZoneAimsWhereItIs()
    {
        Open("1green");
        Dive();
        Host.Touch(590, 332);
        Host.Frame();
        Vector3 look = Diver.transform.forward, flight = Find("arrow").transform.up;
        // Both are unit vectors, so a difference under 0.2 means an angle under about 11.5
        // degrees, since 2·sin(θ/2) < 0.2.
        Assert.True((flight - look).magnitude < 0.2f);
    }

    [Fact]
    public void Hooking_NamesAndShowsTheHookedFish()
    {
        Open("1green", () => Global.LANGUAGE = 2);
        HookCarp();
        Assert.Equal("carp", Global.KilledEnemy);
        Assert.True(Global.isEnemyCol);
        Assert.Equal("Good job! You strike carp!", Text("ttl_wndCong"));
        Assert.Equal("carp", Find("img_congr").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.True(SharedWindows.wndCong2.activeSelf);
        // The carp's first child is its body: it must play eat, and the emitter two levels below
        // it must be emitting.
        Transform body = Find("carp").transform.GetChild(0);
        Assert.Equal("eat", body.GetComponent<Animation>().playing);
        Assert.True(body.GetChild(0).GetChild(0).GetComponent<ParticleEmitter>().emit);
        Assert.True(Played("diver") || Played("hlop"));
    }

    [Theory]
    [InlineData(20, "For the fish you get $3. To go hunting on the sea you have to catch fish even at $67.")]
    [InlineData(88, "You got enough money to start an underwater hunt on the sea!")]
    public void Landing_BanksTheCostRaisesTheRatingAndSaysWhatIsLeft(int money, string message)
    {
        Open("1green", () => { Global.LANGUAGE = 2; Global.MONEY = money; });
        HookCarp();
        // W with a count of 250 lands the hooked carp. KilledEnemy is cleared and the Enemy count
        // drops from 3 to 2.
        Key(KeyCode.W, 250);
        Assert.Equal("", Global.KilledEnemy);
        Assert.Equal(money + 3, Global.MONEY);
        Assert.Equal(1, PlayerPrefs.GetInt("rating"));
        Assert.Equal("You caught carp!", Text("ttl_wndCong"));
        Assert.Contains(message, Text("ttl_wndCong2"));
        Assert.Equal("carp", Find("img_congr").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(2, Count("Enemy"));
    }

    [Fact]
    public void Losing_AfterFifteenSecondsTheFishLeavesWithItsOwnMessage()
    {
        Open("1green", () => { Global.LANGUAGE = 2; Global.MONEY = 20; });
        HookCarp();
        // 28 frames of 0.5 s is 14 s and the carp is still hooked; 4 more frames reach 16 s, past
        // 15 s, and it is gone with the money unchanged.
        Frames(28, 0.5f);
        Assert.Equal("carp", Global.KilledEnemy);
        Frames(4, 0.5f);
        Assert.Equal("", Global.KilledEnemy);
        Assert.Equal("Too bad!", Text("ttl_wndCong"));
        Assert.Equal("Fish carp left you", Text("ttl_wndCong2"));
        Assert.Equal("carp", Find("img_congr").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(20, Global.MONEY);
        Assert.Equal(2, Count("Enemy"));
    }

    [Fact]
    public void Fish_FleesWithinAlertDistCalmsBeyondFreeDistAndKeepsOffTheBed()
    {
        Open("1green");
        var carp = Find("carp");
        var fish = carp.GetComponent<move>();
        Frames(5);
        Assert.Equal(0, fish.isMonsterRun);
        // 50 units is inside the alert distance and sets isMonsterRun; 200 units is beyond the
        // free distance and clears it.
        Diver.transform.position = carp.transform.position + new Vector3(50, 0, 0);
        Frames(1);
        Assert.Equal(1, fish.isMonsterRun);
        Vector3 was = carp.transform.position;
        Frames(5);
        // The fleeing fish covers 4.9 to 5.1 horizontal units in 5 frames, about 1 unit per frame.
        Assert.InRange(Flat(was, carp.transform.position), 4.9f, 5.1f);
        Diver.transform.position = carp.transform.position + new Vector3(200, 0, 0);
        Frames(1);
        Assert.Equal(0, fish.isMonsterRun);

        // Set to height 836, the carp must settle at 839 after 22 frames of 0.5 s, which keeps it
        // off the bed.
        carp.transform.position = new Vector3(carp.transform.position.x, 836, carp.transform.position.z);
        Frames(22, 0.5f);
        Assert.Equal(839, carp.transform.position.y, 2);
    }

    [Fact]
    public void ClipLoop_RestartsEveryFishButTheHookedOne()
    {
        Open("1green");
        // Marking the ruff as hooked is what must stop its clip from restarting; after 60 frames
        // only the carp's body animation is playing.
        Global.KilledEnemy = "ruff";
        Frames(60);
        Assert.True(Find("carp").transform.GetChild(0).GetComponent<Animation>().isPlaying);
        Assert.False(Find("ruff").transform.GetChild(0).GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void BubbleSphere_StaysOnTheDiverAndTheIconScalesToTheScreen()
    {
        Open("1green");
        Diver.transform.position += new Vector3(5, -3, 2);
        Host.Frame();
        Assert.Equal(Diver.transform.position, Find("Sphere").transform.position);
        // 1179 / 800.0 = 1.47375, compared to six decimals.
        Assert.Equal(1179 / 800.0, Find("icon").GetComponent<PlayInterface>().scale, 6);
    }

    [Fact]
    public void GraphicsWatcher_PicksALevelThenStepsDownAndPutsTheFishBack()
    {
        Load("1green");
        Vector3 ruffAt = Find("ruff").transform.position;
        Host.Frame();
        // There is no decor on the first frame. After 180 frames Graphics is 2 with one decor,
        // then it gets up to 30 half-second frames (15 s) to step down to 1.
        Assert.Equal(0, Count("decor"));
        Frames(180);
        Assert.Equal(2, Global.Graphics);
        Assert.Equal(1, Count("decor"));
        for (int i = 0; i < 30 && Global.Graphics == 2; i++) Host.Frame(0.5f);
        Assert.Equal(1, Global.Graphics);
        // Stepping down removes the decor, keeps three Enemy-tagged fish and returns the ruff to
        // its loaded spot.
        Assert.Equal(0, Count("decor"));
        Assert.Equal(3, Count("Enemy"));
        Assert.Equal(ruffAt, Find("ruff").transform.position);
    }

    [Fact]
    public void MeshCombining_MergesChildMeshesPerMaterialAndHidesThem()
    {
        Open("1green", () => Global.Graphics = 1);
        var decor = Find("decor");
        Mesh mesh = decor.GetComponent<MeshFilter>().sharedMesh;
        // Two children of 8 vertices and 36 indices each give 16 and 72. Every index after the
        // first 36 is at least 8, so the second child's indices are offset by the first child's
        // vertices.
        Assert.Equal(16, mesh.vertices.Length);
        Assert.Equal(72, mesh.triangles.Length);
        // The component-wise minimum over all vertices must be (-2.5, -0.5, -0.5).
        Assert.Equal(new Vector3(-2.5f, -0.5f, -0.5f), mesh.vertices.Aggregate((a, b) => new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z))));
        Assert.Equal(8, mesh.triangles.Skip(36).Min());
        Assert.False(Find("rock1").GetComponent<Renderer>().enabled || Find("rock2").GetComponent<Renderer>().enabled);

        Host.Load("1green");
        // Giving rock2 the sand material splits the rocks into two materials, so two objects named
        // Combined mesh must appear, one per material.
        Find("rock2").GetComponent<Renderer>().material = Resources.Load<Material>("sand");
        Host.Frame();
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == "Combined mesh"));
    }

    /// <summary>
    /// Builds a bare Enemy-tagged object on the x axis with the given rotation for the hand-made
    /// school scene.
    /// </summary>
    static GameObject Enemy(string name, float x, Vector3 angles)
    {
        var fish = new GameObject(name) { tag = "Enemy" };
        fish.transform.position = new Vector3(x, 0, 0);
        fish.transform.eulerAngles = angles;
        return fish;
    }

    [Fact]
    public void GroupMover_RunsTheFishNearTheDiverStopsThemFarAndTurnsABlockedOne()
    {
        Host.Reset();
        // The school scene is registered as a builder delegate, and Host.Load runs it to create
        // the diver, three fish and the EnemyMovement mover.
        Host.Scenes["school"] = () =>
        {
            new GameObject("diver");
            Enemy("near", 3, Vector3.zero);
            Enemy("far", 50, Vector3.zero);
            Enemy("blocked", -3, new Vector3(90, 0, 0));
            new GameObject("mover").AddComponent<EnemyMovement>();
        };
        Host.Load("school");
        Host.Frame();
        // In one frame, near (x 3) moves 0.2 along z and far (x 50) stays put.
        Assert.Equal(new Vector3(3, 0, 0.2f), Find("near").transform.position);
        Assert.Equal(new Vector3(50, 0, 0), Find("far").transform.position);
        Transform blocked = Find("blocked").transform;
        // blocked starts pitched 90 degrees; after one frame its pitch is 0 and it has moved more
        // than 0.05 horizontally.
        Assert.Equal(0, blocked.localEulerAngles.x, 3);
        Assert.True(Flat(blocked.position, new Vector3(-3, 0, 0)) > 0.05f);

        // With the diver 500 along z, near stays where it was for 5 frames.
        Diver.transform.position = new Vector3(0, 0, 500);
        Vector3 near = Find("near").transform.position;
        Frames(5);
        Assert.Equal(near, Find("near").transform.position);
    }
}
