// What each scene holds: the least that the scripts need, as Unity's scene files would give it, with
// the public fields that the scenes set. What the scripts only look up by name is left to the
// engine stand-in's placeholders, and art to its blank assets.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Register fills Host.Scenes with one builder per level name; Host.Load destroys the old objects
/// and runs the builder, so every field set here is in place before the next Host.Frame sends
/// Start.
/// </summary>
public static class Scenes
{
    // DiverWakeUp's spawn pose; the spawn is at the surface, WaterLevel + 1.82.
    static readonly Vector3 Spawn = new Vector3(-26.51f, 883.5482f, -72.04118f);
    static readonly Vector3 SpawnAngles = new Vector3(9.415253f, 288.2329f, 359.1417f);
    /// <summary>
    /// 883.5482 - 1.82 + 2.28 = 884.0082, so water_top and water_bottom sit 0.46 above the spawn
    /// height.
    /// </summary>
    const float WaterBottom = 883.5482f - 1.82f + 2.28f;

    public static void Register()
    {
        Host.Scenes["start"] = () => Make("start").AddComponent<start>();
        // The sound is assigned right after AddComponent, before the script has had its Start.
        Host.Scenes["language"] = () => Make("language").AddComponent<language>().check = Sound("check");
        Host.Scenes["menu"] = Menu;
        Host.Scenes["map"] = () =>
        {
            var m = Make("map").AddComponent<map>();
            m.check = Sound("check");
            m.wrong = Sound("wrong");
        };
        Host.Scenes["shop"] = () =>
        {
            var s = Make("shop").AddComponent<shop>();
            s.check = Sound("check");
            s.wrong = Sound("wrong");
        };
        Host.Scenes["options"] = () => Make("options").AddComponent<Option>().check = Sound("check");
        Host.Scenes["gold"] = () => Make("gold").AddComponent<gold>().check = Sound("check");
        Host.Scenes["help"] = () => Make("help");
        Host.Scenes["preloader"] = () =>
        {
            Make("preloader").AddComponent<preloader>();
            Make("p2").AddComponent<GUITexture>();
        };
        // The four level names share the one Level builder, so each builds the same objects.
        foreach (string level in new[] { "1green", "1lgreen", "1blue", "1dblue" }) Host.Scenes[level] = Level;
    }

    /// <summary>
    /// x, y and z are local: relative to parent when one is given, otherwise world, since
    /// parent?.transform leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    /// <summary>
    /// Each sound is its own root object, and its name is what Host.Shows lists under sounds,
    /// because AudioSource.Play records the object's name.
    /// </summary>
    static AudioSource Sound(string name) { return Make(name).AddComponent<AudioSource>(); }

    static void Menu()
    {
        var m = Make("menu").AddComponent<menu>();
        m.check = Sound("check");
        m.music = Sound("music");
        Canvas(m.check);
    }

    // btn_wnd's canvas: its windows start hidden, the message windows tagged "wnd".
    static void Canvas(AudioSource check)
    {
        var canvas = Make("Canvas");
        var b = canvas.AddComponent<btn_wnd>();
        b.check = check;
        // Each window is a Canvas child with an Image, made inactive so that Host.Shows, which
        // lists only live children of the object named Canvas, leaves it out until a script turns
        // it on.
        GameObject Window(string name, string tag = "Untagged")
        {
            var w = Make(name, parent: canvas);
            w.tag = tag;
            w.AddComponent<Image>();
            w.SetActive(false);
            return w;
        }
        b.wndMenu = Window("wndMenu");
        Make("menu_money", parent: b.wndMenu).AddComponent<Text>();
        Make("hi", parent: b.wndMenu).AddComponent<Text>();
        Make("btnlng2 (4)", parent: b.wndMenu).AddComponent<Image>().sprite = Resources.Load<Sprite>("login");
        b.wndLang = Window("wndLang");
        b.help = Window("help");
        b.wndCong1 = Window("wndCong1", "wnd");
        b.wndCong2 = Window("wndCong2", "wnd");
        Make("img_congr", parent: b.wndCong2).AddComponent<Image>();
        Make("ttl_wndCong", parent: b.wndCong2).AddComponent<Text>();
        Make("ttl_wndCong2", parent: b.wndCong2).AddComponent<Text>();
        b.wndSorry = Window("wndSorry", "wnd");
        b.IcoArrow = Window("IcoArrow");
    }

    // One layout for the four levels: the diver at the surface, three fish under water ahead of him.
    static void Level()
    {
        var diver = Make("diver", Spawn.x, Spawn.y, Spawn.z);
        diver.transform.eulerAngles = SpawnAngles;
        var player = diver.AddComponent<Player>();
        diver.AddComponent<GameSpace4>();
        diver.AddComponent<CharacterController>();
        diver.AddComponent<AudioSource>();
        // The camera rides 0.6 above the diver's origin, and Camera.main finds it by the
        // MainCamera tag; Host.Shows measures every root collider from it.
        var camera = Make("Main Camera", 0, 0.6f, 0, diver);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // The gun and the arrow resting on it stay clear of the diver's own box.
        var har = Make("har", 0.3f, -0.3f, 1.2f, diver);
        har.AddComponent<AudioSource>();
        har.AddComponent<ParticleSystem>();
        // The shot clip lasts 0.5, so Animation.isPlaying stays true for 0.5 of game time after
        // Play("shot").
        har.AddComponent<Animation>().AddClip("shot", 0.5f);
        // Turned so that the arrow, 268 degrees off the gun, flies where the diver looks.
        Make("harpoon1", 0.3f, -0.3f, 1.2f, diver).transform.localEulerAngles = new Vector3(358, 0, 0);
        player.snd_underw1 = Sound("underw1");
        player.snd_underw2 = Sound("underw2");
        player.snd_shoot = Sound("shoot");

        // This is a half-unit trigger at the spawn, kept as a root object. Physics.Step reports
        // its overlaps with colliders on other objects, such as a fish's hitbox.
        var arrow = Make("arrow", Spawn.x, Spawn.y, Spawn.z).AddComponent<BoxCollider>();
        arrow.size = new Vector3(0.5f, 0.5f, 0.5f);
        arrow.isTrigger = true;
        Make("water_top", 0, WaterBottom, 0).AddComponent<Renderer>();
        Make("water_bottom", 0, WaterBottom, 0).AddComponent<Renderer>().enabled = false;
        // The ground box is 20 high around y 824, so its top is at 834, about 23.5 below the
        // farthest fish at about 857.5.
        var ground = Make("ground2", 0, 824, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(4000, 20, 4000);
        ground.AddComponent<Animator>();
        Make("Plane", 0, 830, 0);
        var sphere = Make("Sphere", Spawn.x, Spawn.y, Spawn.z);
        sphere.AddComponent<CatchHand>();
        sphere.AddComponent<ParticleSystem>();
        // The level gets its own btn_wnd canvas and a new check source, since no menu object
        // exists here to share one.
        Canvas(Sound("check"));
        var fps = Make("FPS");
        fps.AddComponent<Text>();
        fps.AddComponent<HUDFPS>();
        var icon = Make("icon");
        icon.AddComponent<GUITexture>();
        icon.AddComponent<PlayInterface>();
        Make("progress").AddComponent<GUITexture>();

        // The root is tagged decor, so GameSpace4 copies it at Start and can take it away or put
        // it back by graphics level.
        var decor = Make("decor", -80, 850, -50);
        decor.tag = "decor";
        decor.AddComponent<CombineChildren>();
        Rock(decor, "rock1", -2);
        Rock(decor, "rock2", 2);

        // Cost grows with distance: 1 at 115 ahead, 3 at 130 and 5 at 145.
        Fish("ruff", 1, 115);
        Fish("carp", 3, 130);
        Fish("arapaima", 5, 145);
    }

    static void Rock(GameObject decor, string name, float x)
    {
        var rock = Make(name, x, 0, 0, decor);
        rock.AddComponent<MeshFilter>().sharedMesh = Cube();
        rock.AddComponent<MeshRenderer>().material = Resources.Load<Material>("rock");
    }

    static Mesh Cube()
    {
        var vertices = new Vector3[8];
        var uv = new Vector2[8];
        for (int i = 0; i < 8; i++)
        {
            // Bit 0 of i picks x, bit 1 picks y and bit 2 picks z, each -0.5 or 0.5. For example,
            // i = 6 (binary 110) gives (-0.5, 0.5, 0.5) and uv (0, 1).
            vertices[i] = new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f);
            uv[i] = new Vector2(i & 1, i >> 1 & 1);
        }
        // The list holds four corners for each of six faces: 0,2,3,1 is z = -0.5, then 4,5,7,6 is
        // z = 0.5, followed by x = -0.5, x = 0.5, y = -0.5 and y = 0.5.
        int[] quads = { 0, 2, 3, 1, 4, 5, 7, 6, 0, 4, 6, 2, 1, 3, 7, 5, 0, 1, 5, 4, 2, 6, 7, 3 };
        var triangles = new int[36];
        for (int q = 0; q < 6; q++)
        {
            int[] f = { 0, 1, 2, 0, 2, 3 };
            // Each quad a,b,c,d becomes the triangles a,b,c and a,c,d, so the first face gives
            // 0,2,3 and 0,3,1.
            for (int k = 0; k < 6; k++) triangles[q * 6 + k] = quads[q * 4 + f[k]];
        }
        // The normals reuse the corner positions, so each points out from the centre along a
        // diagonal, with a length of about 0.87.
        return new Mesh { vertices = vertices, normals = vertices, uv = uv, triangles = triangles };
    }

    // A fish on the diver's line of sight, once he has gone under: root, body, hitbox, blood.
    static void Fish(string name, int cost, float ahead)
    {
        // drop is the tangent of the spawn pitch, tan 9.42° ≈ 0.166, which is how far the line of
        // sight falls per unit of level distance. The sine and cosine of yaw split that distance
        // into x and z.
        float yaw = SpawnAngles.y * Mathf.Deg2Rad, drop = Mathf.Sin(SpawnAngles.x * Mathf.Deg2Rad) / Mathf.Cos(SpawnAngles.x * Mathf.Deg2Rad);
        // For the ruff at 115 ahead: x ≈ -26.51 + 115·(-0.950) ≈ -135.7, y ≈ 883.55 - 2 -
        // 115·0.166 ≈ 862.5, and z ≈ -72.04 + 115·0.313 ≈ -36.1, which puts it two units below the
        // sight line.
        var fish = Make(name, Spawn.x + Mathf.Sin(yaw) * ahead, Spawn.y - 2 - ahead * drop, Spawn.z + Mathf.Cos(yaw) * ahead);
        fish.tag = "Enemy";
        // Only the yaw is copied, so the fish stays level while facing the diver's heading.
        fish.transform.eulerAngles = new Vector3(0, SpawnAngles.y, 0);
        fish.AddComponent<move>().fishcost = cost;
        var controller = fish.AddComponent<CharacterController>();
        controller.radius = 1;
        controller.height = 1;
        var body = Make("body", parent: fish);
        var clips = body.AddComponent<Animation>();
        clips.AddClip("swim", 1);
        clips.AddClip("eat", 1);
        body.AddComponent<animation>();
        var hitbox = Make("hitbox", parent: body);
        var box = hitbox.AddComponent<BoxCollider>();
        // As a trigger, this box lets Physics.Step report its overlaps even with the diver's
        // controller, which is not a trigger.
        box.size = new Vector3(6, 6, 6);
        box.isTrigger = true;
        // attacdetect gets the hitbox's trigger messages, since Physics sends them to the scripts
        // on the collider's own object.
        hitbox.AddComponent<attacdetect>();
        Make("blood", parent: hitbox).AddComponent<ParticleEmitter>();
    }
}
