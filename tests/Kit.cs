// Test helpers: they play the scene's part, building objects with their inspector fields filled
// as a level holds them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Kit
{
    /// <summary>
    /// Builds an object holding a T, as a scene holds it: the object is built inactive, every
    /// engine-type field that the scene would fill (objects, transforms, engine components,
    /// clips, sprites) gets its own object, setup sets the rest, and then the object is activated
    /// so that Awake and OnEnable see a complete scene. Fields of the game's own classes are left
    /// to setup.
    /// </summary>
    public static T Make<T>(Action<T> setup = null, string name = null, bool active = true) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        Fill(c);
        setup?.Invoke(c);
        if (active) go.SetActive(true);
        return c;
    }

    /// <summary>Gives each empty engine-type field of c a new object of its own.</summary>
    public static void Fill(Component c, params string[] skip)
    {
        for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (Array.IndexOf(skip, f.Name) >= 0) continue;
                if (f.GetValue(c) is UnityEngine.Object o && o) continue;
                object value = New(f.FieldType, f.Name);
                if (value != null) f.SetValue(c, value);
            }
    }

    static object New(Type type, string name)
    {
        if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || type.Assembly != typeof(GameObject).Assembly) return null;
        if (type == typeof(GameObject)) return new GameObject(name);
        if (type == typeof(Transform)) return new GameObject(name).transform;
        if (typeof(Transform).IsAssignableFrom(type) || type.IsAbstract) return null;
        if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
        return Activator.CreateInstance(type);
    }

    /// <summary>An object with a collider, tag and layer, for contacts through Host.Touch.</summary>
    public static BoxCollider2D Body(string tag = "Untagged", int layer = 0, bool trigger = false, string name = null)
    {
        var go = new GameObject(name ?? tag) { tag = tag, layer = layer };
        var col = go.AddComponent<BoxCollider2D>();
        col.isTrigger = trigger;
        return col;
    }

    /// <summary>The trigger on c's own object, as the scene gives it: its BoxCollider2D (added if it has none), set to trigger.</summary>
    public static BoxCollider2D Trigger(Component c)
    {
        var col = c.GetComponent<BoxCollider2D>();
        if (col == null) col = c.gameObject.AddComponent<BoxCollider2D>();
        col.isTrigger = true;
        return col;
    }

    /// <summary>The collider on c's object; if it has none, a BoxCollider2D is added, a trigger unless trigger is false.</summary>
    public static Collider2D Col(Component c, bool trigger = true)
    {
        Collider2D col = c.GetComponent<Collider2D>();
        if (col == null) (col = c.gameObject.AddComponent<BoxCollider2D>()).isTrigger = trigger;
        return col;
    }

    /// <summary>A body with tag and layer touches c's collider (one of the body's kind is added if c has none); one frame passes.</summary>
    public static BoxCollider2D Hit(Component c, string tag = "Untagged", int layer = 0, bool trigger = true)
    {
        var b = Body(tag, layer, trigger);
        Host.Touch(Col(c, trigger), b);
        Host.Frame();
        return b;
    }

    /// <summary>One contact: touch, a step for Enter, part, a step for Exit.</summary>
    public static void Pass(Collider2D a, Collider2D b) { Host.Touch(a, b); Host.Frame(); Host.Part(a, b); Host.Frame(); }

    /// <summary>A collider with the tag (or by) enters c's own trigger and leaves again.</summary>
    public static void Pass(Component c, string tag, BoxCollider2D by = null)
    {
        by = by ?? Body(tag, 0, true);
        Host.Touch(Trigger(c), by);
        Host.Frame();
        Host.Part(Trigger(c), by);
        Host.Frame();
    }

    /// <summary>n components of type T, each on its own object.</summary>
    public static T[] Many<T>(int n) where T : Component
    {
        return Enumerable.Range(0, n).Select(i => new GameObject(typeof(T).Name + i).AddComponent<T>()).ToArray();
    }

    /// <summary>n objects o0, o1, ..., active unless active is false.</summary>
    public static GameObject[] Objs(int n, bool active = true)
    {
        return Enumerable.Range(0, n).Select(i => { var o = new GameObject("o" + i); if (!active) o.SetActive(false); return o; }).ToArray();
    }

    /// <summary>n audio clips.</summary>
    public static AudioClip[] Clips(int n) { return Enumerable.Range(0, n).Select(_ => new AudioClip()).ToArray(); }

    /// <summary>A main camera, as every level holds one.</summary>
    public static Camera MainCamera()
    {
        var go = new GameObject("Main Camera") { tag = "MainCamera" };
        return go.AddComponent<Camera>();
    }

    /// <summary>The layers of a level: ground (floors, platforms), the hero, stairs.</summary>
    public const int GroundLayer = 8, HeroLayer = 10, StairsLayer = 9;

    /// <summary>
    /// The hero as a level holds it, at the origin facing right, standing 3 high with its feet at
    /// y = -1.5: its own body, standing and crouching colliders and pull joint on the hero object;
    /// ground and ceiling checks, hand, eyes, camera target, tools ("hand", "key", "ham" triggers),
    /// accessories and skin meshes as children; a CameraNovem on the main camera following it, its
    /// Hint, its HeroSound (on the animator's object), 20 quest slots, corpses and the death panel
    /// beside it. Ledder, pult, lever and push references are left empty, as the scripts set them.
    /// setup runs before the hero is activated.
    /// </summary>
    public static Hero Hero(Action<Hero> setup = null)
    {
        var go = new GameObject("Hero") { tag = "Player", layer = HeroLayer };
        go.SetActive(false);
        Hero h = go.AddComponent<Hero>();
        h.rb = go.AddComponent<Rigidbody2D>();
        h.colStand = go.AddComponent<PolygonCollider2D>();
        h.colStand.points = new[] { new Vector2(-0.7f, -1.5f), new Vector2(0.7f, -1.5f), new Vector2(0.7f, 1.5f), new Vector2(-0.7f, 1.5f) };
        h.colCrawl = go.AddComponent<PolygonCollider2D>();
        h.colCrawl.points = new[] { new Vector2(-0.9f, -1.5f), new Vector2(0.9f, -1.5f), new Vector2(0.9f, 0f), new Vector2(-0.9f, 0f) };
        h.colCrawl.enabled = false;
        h.hjPull = go.AddComponent<HingeJoint2D>();
        h.hjPull.enabled = false;
        h.colHand = Tool(go, "hand");
        h.colKey = Tool(go, "key");
        h.colHam = Tool(go, "ham");
        Fill(h, "curpushRB", "groundRB", "curCol", "ledlimUp", "ledlimDown", "targetMain");
        foreach (Component c in new Component[] { h.groundCheck, h.ceilingCheck, h.hand, h.eye1, h.eye2, h.trCameraTarget, h.shadow.transform,
            h.morg.transform, h.halfblink.transform, h.sprMan, h.ham.transform, h.key.transform, h.hamINHAND.transform, h.keyINHAND.transform,
            h.anim, h.psSmokeOnce, h.psJet, h.sorPushPull, h.sorJet, h.pocket.transform, h.remen.transform, h.remen2.transform,
            h.hatremen.transform, h.hatorange.transform })
            c.transform.SetParent(go.transform, false);
        h.groundCheck.localPosition = new Vector3(0f, -1.5f, 0f);
        h.ceilingCheck.localPosition = new Vector3(0f, 1.8f, 0f);
        h.hand.localPosition = new Vector3(0.9f, 0.3f, 0f);
        h.trCameraTarget.localPosition = new Vector3(0f, 2f, 0f);
        h.whatIsGround = (1 << GroundLayer) | (1 << 11) | (1 << 12) | (1 << 14);
        h.whatisCeiling = h.whatIsGround;
        h.whatIsStairs = 1 << StairsLayer;
        h.speedWalk = 10f;
        h.speedRun = 17f;
        h.speedPush = 6f;
        h.speedLedder = 6f;
        h.jumpForce = 2000f;
        h.forceJet = 12f;
        h.tmrFall = 0.6f;
        h.shuttime = 0.15f;
        h.sprmesh = new[] { Child<Anima2D.SpriteMeshAnimation>(go, "body"), Child<Anima2D.SpriteMeshAnimation>(go, "head") };
        h.keys = new bool[20];
        h.imgKeys = new UnityEngine.UI.Image[20];
        h.tranImKeys = new Transform[20];
        for (int i = 0; i < 20; i++)
        {
            h.imgKeys[i] = new GameObject("imgKey" + i).AddComponent<UnityEngine.UI.Image>();
            h.tranImKeys[i] = new GameObject("slot" + i).transform;
            h.tranImKeys[i].position = new Vector3(-10f + i, 8f, 0f);
        }
        h.rbdeathHero = h.deathHero.AddComponent<Rigidbody2D>();
        h.deathHero.AddComponent<BoxCollider2D>();
        h.rbdeathHeroLeft = h.deathHeroLeft.AddComponent<Rigidbody2D>();
        h.deathHeroLeft.AddComponent<BoxCollider2D>();
        h.pnlDeath.SetActive(false);

        Camera cam = MainCamera();
        cam.gameObject.SetActive(false);
        var scrCam = cam.gameObject.AddComponent<CameraNovem>();
        Fill(scrCam, "target");
        scrCam.target = h.trCameraTarget;
        scrCam._near = -30f; scrCam._far = -45f; scrCam._OffsetZ = -30f; scrCam.damping = 0.3f;
        scrCam._Left = scrCam._DownNear = scrCam._DownFar = -1000f;
        scrCam._Right = scrCam._UpNear = scrCam._UpFar = 1000f;
        cam.gameObject.SetActive(true);
        h.scrCam = scrCam;

        var hintTarget = new GameObject("hintTarget").transform;
        hintTarget.SetParent(go.transform, false);
        hintTarget.localPosition = new Vector3(0f, 3f, 0f);
        h.scrHint = Make<Hint>(t =>
        {
            t.target = hintTarget; t.heroTransf = go.transform; t.camTransf = cam.transform; t.scrHero = h;
            t.spriteHints = new[] { new Sprite(), new Sprite() }; t.damping = 0.2f; t.xShift = 2f;
        }, active: false);

        var sound = h.anim.gameObject.AddComponent<HeroSound>();
        sound.sor = h.anim.gameObject.AddComponent<AudioSource>();
        sound.scrHero = h;
        sound.sndJump = new[] { new AudioClip(), new AudioClip() };
        sound.step = new[] { new AudioClip(), new AudioClip() };
        sound.stepLed = new[] { new AudioClip(), new AudioClip() };
        sound.hamEmptyStrike = new[] { new AudioClip(), new AudioClip() };
        sound.sndKey = new AudioClip(); sound.sndHam = new AudioClip(); sound.sndtoolChange = new AudioClip();
        sound.sndBell = new AudioClip(); sound.sndSkin = new AudioClip();
        sound.volStep = sound.volLedstep = sound.volSkinChange = sound.volBell = 0.5f;
        sound.volHamEmpty = sound.volHam = sound.volKey = sound.volChangeTool = 0.5f;
        HeroSound.instHeroSound = sound;

        setup?.Invoke(h);
        go.SetActive(true);
        return h;
    }

    /// <summary>A floor of the ground layer, 200 wide, whose top is at y (the hero's feet at the start).</summary>
    public static BoxCollider2D Floor(float y = -1.5f)
    {
        BoxCollider2D floor = Body("Untagged", GroundLayer, name: "Floor");
        floor.size = new Vector2(200f, 1f);
        floor.transform.position = new Vector3(0f, y - 0.5f, 0f);
        return floor;
    }

    static BoxCollider2D Tool(GameObject hero, string tag)
    {
        var go = new GameObject(tag) { tag = tag, layer = HeroLayer };
        go.transform.SetParent(hero.transform, false);
        go.transform.localPosition = new Vector3(1f, 0.3f, 0f);
        var col = go.AddComponent<BoxCollider2D>();
        col.isTrigger = true;
        col.size = new Vector2(0.6f, 0.6f);
        return col;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }
}
