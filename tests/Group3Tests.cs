using Steamworks;
using UnityEngine;
using Xunit;

public class Group3Tests
{
    static Transform T(string name = "t") { return new GameObject(name).transform; }
    static AudioClip[] Clips(int n) { var a = new AudioClip[n]; for (int i = 0; i < n; i++) a[i] = new AudioClip(); return a; }
    static BoxCollider2D Trigger(Component c) { var col = c.gameObject.AddComponent<BoxCollider2D>(); col.isTrigger = true; return col; }

    /// <summary>One contact: touch, a step for Enter, part, a step for Exit.</summary>
    static void Hit(Collider2D a, Collider2D b) { Host.Touch(a, b); Host.Frame(); Host.Part(a, b); Host.Frame(); }

    static MainScriptUI Stage(int stage) { return Kit.Make<MainScriptUI>(m => m.stage = stage, active: false); }

    static EvilWheel Wheel(Hero h)
    {
        var cover = Kit.Make<CoverHouseNew>(c => c.duration = 0.5f);
        return Kit.Make<EvilWheel>(w =>
        {
            w.scrMain = Stage(0); w.hero = h.gameObject; w.scrHero = h; w.scrCam = h.scrCam; w.scrCover = cover;
            w.trs = new[] { T(), T(), T() }; w.trsIdent = new[] { T() };
            w.ang = 270f; w.ang2 = 180f; w.rotspeed = 200f; w.delayStart = 0.5f;
            w.scrAchives = Kit.Make<SteamAchives>(a => a.achive_name = "WHEEL");
        });
    }

    [Fact]
    public void BigWheelRidesUpShootsAndLetsTheHeroOut()
    {
        Host.Reset();
        Kit.Make<SteamManager>();
        Hero h = Kit.Hero();
        EvilWheel w = Wheel(h);
        Host.Frame();
        Assert.False(h.gameObject.activeSelf);
        Host.Run(1f);
        Assert.Equal(1, w.state);
        Assert.True(h.gameObject.activeSelf);
        w.SetState(2);
        Host.Run(20f);
        Assert.Equal(5, w.state);
        Assert.True(w.anim.GetBool("open"));
        Assert.False(w.collDoor.enabled);
        Assert.Null(h.transform.parent);
        Assert.True(h.enabled);
        Assert.Contains("WHEEL", SteamUserStats.Achievements);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FireLeverFiresOnlyFromStateSix()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        EvilWheel w = Wheel(h);
        Host.Run(1f);
        var gun = Kit.Make<CABIN_GUN>(g => { g.gameObject.AddComponent<Animator>(); g.scrWheel = w; });
        var lever = Kit.Make<FireLever>(l => l.scrMainCab = gun);
        var hand = Kit.Body("hand", trigger: true);
        gun.state = 5;
        Hit(hand, Trigger(lever));
        Assert.Equal(5, gun.state);
        gun.state = 6;
        Hit(hand, lever.GetComponent<BoxCollider2D>());
        Assert.Equal(7, gun.state);
        Assert.Equal(2, w.state);
        Assert.Empty(Host.Errors);
    }

    static ExplodeTrig Charge()
    {
        return Kit.Make<ExplodeTrig>(e =>
        {
            e.gameObject.AddComponent<AudioSource>(); Trigger(e);
            e.sndExpl = Clips(1); e.sndFlame = Clips(1);
            e.toTurnOn = new[] { new GameObject("on") }; e.toTurnOff = new[] { new GameObject("off") };
        });
    }

    [Fact]
    public void ChargesLinkedToEachOtherFireOnceAndResetOnEnable()
    {
        Host.Reset();
        ExplodeTrig a = Charge(), b = Charge();
        a.scrExps = new[] { b, a };
        b.scrExps = new[] { a };
        Hit(Kit.Body("Player"), a.GetComponent<BoxCollider2D>());
        Assert.True(a.fired && b.fired);
        Assert.True(a.toTurnOn[0].activeSelf);
        Assert.False(b.toTurnOff[0].activeSelf);
        Assert.True(a.psExp.isPlaying);
        a.gameObject.SetActive(false);
        a.gameObject.SetActive(true);
        Assert.False(a.fired);
        Assert.False(a.toTurnOn[0].activeSelf);
        Assert.True(a.toTurnOff[0].activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FastVehicleKnocksDebrisAwayAndItComesBackOnEnable()
    {
        Host.Reset();
        var vez = Kit.Make<Vezdehod>(v => v.rbspeedX = 20f, active: false);
        var debris = Kit.Make<FallObjects_7>(d =>
        {
            d.rb = d.gameObject.AddComponent<Rigidbody2D>(); d.colBox = d.gameObject.AddComponent<BoxCollider2D>();
            d.scrVezdeh = vez; d.collisforsespeedTractor = 10f; d.multXforce = 100f; d.multYforce = 100f;
            d.transform.position = new Vector3(5f, 1f, 0f);
        });
        var helic = Kit.Body("helic", trigger: true);
        vez.rbspeedX = 5f;
        Hit(helic, debris.colBox);
        Assert.Equal(RigidbodyType2D.Static, debris.rb.bodyType);
        Assert.True(debris.audSor.isPlaying);
        vez.rbspeedX = 20f;
        Hit(helic, debris.colBox);
        Assert.Equal(RigidbodyType2D.Dynamic, debris.rb.bodyType);
        Assert.Equal("BackNearWalls", debris.spren.sortingLayerName);
        Assert.True(vez.rb.velocity.x < 0f);
        Host.Run(3.1f);
        Assert.False(debris.gameObject.activeSelf);
        debris.gameObject.SetActive(true);
        Assert.Equal(RigidbodyType2D.Static, debris.rb.bodyType);
        Assert.Equal(new Vector3(5f, 1f, 0f), debris.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PlayerPicksUpTheFlashlight()
    {
        Host.Reset();
        var doll = Kit.Make<FlashDollFalling>(d =>
        {
            d.gameObject.AddComponent<AudioSource>(); Trigger(d); d.sndLamp = Clips(5); d.everyframe = 3;
            d.flashlight.SetActive(false);
        });
        Hit(Kit.Body("Player"), doll.GetComponent<BoxCollider2D>());
        Assert.True(doll.flashlight.activeSelf);
        Assert.True(doll.getted);
        Assert.False(doll.gameObject.activeSelf);
        Assert.Equal(doll.sndLamp[4], Assert.Single(doll.sor2.OneShots));
        Assert.Empty(Host.Errors);
    }

    static GearBox Box(bool locked)
    {
        return Kit.Make<GearBox>(b => { Trigger(b); b._locked = locked; b.live = 3; b.keyNum = 3; b.sor.clip = new AudioClip(); });
    }

    [Fact]
    public void UnlockedGearBoxOpensAfterLiveHammerHits()
    {
        Host.Reset();
        GearBox box = Box(false);
        var ham = Kit.Body("ham", trigger: true);
        Hit(ham, box.GetComponent<BoxCollider2D>());
        Assert.Equal(1f / 3f, box.imgRoundHam.fillAmount, 4);
        Assert.True(box.canvazHam.activeSelf);
        Hit(ham, box.GetComponent<BoxCollider2D>());
        Assert.False(box.getted);
        Hit(ham, box.GetComponent<BoxCollider2D>());
        Assert.True(box.getted);
        Assert.True(box.anim.GetBool("done"));
        Assert.True(box.jumpedOutObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LockedGearBoxWantsTheKeyAndSpendsIt()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        GearBox box = Box(true);
        var hand = Kit.Body("hand", trigger: true);
        Hit(hand, box.GetComponent<BoxCollider2D>());
        Assert.False(box.getted);
        Assert.True(box.cloud.activeSelf);
        Host.Run(2.1f);
        Assert.False(box.cloud.activeSelf);
        h.keys[3] = true;
        Hit(hand, box.GetComponent<BoxCollider2D>());
        Assert.True(box.getted);
        Assert.False(h.keys[3]);
        Assert.True(box.goUnlocked.activeSelf);
        Assert.Empty(Host.Errors);
    }

    static Generator Gen()
    {
        return Kit.Make<Generator>(g =>
        {
            g.boxcol = Trigger(g); g.keyzzz = new bool[5]; g.spPred = new[] { new Sprite(), new Sprite(), new Sprite() };
            g.spRenLights = new[] { new GameObject("lamp").AddComponent<SpriteRenderer>() }; g.timerFixxKey = 1f;
        });
    }

    [Fact]
    public void GeneratorTakesFivePartsThenTheKeyAndLightsUp()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        Generator gen = Gen();
        var hand = Kit.Body("hand", trigger: true);
        var key = Kit.Body("key", trigger: true);
        for (int i = 0; i < 5; i++) h.keys[i] = true;
        for (int i = 0; i < 4; i++) Hit(hand, gen.boxcol);
        Assert.False(gen.collected);
        Assert.True(h.keys[4]);
        Hit(hand, gen.boxcol);
        Assert.True(gen.collected);
        Assert.True(gen.cloudKey.activeSelf);
        Host.Touch(key, gen.boxcol);
        Host.Run(1.1f);
        Assert.True(gen.fixxxed);
        Assert.True(gen.animLab.enabled);
        Host.Run(1f);
        Assert.True(gen.lightsOn);
        Assert.True(gen.lightofLamp.activeSelf);
        Assert.Equal(gen.spriteLightOn, gen.spRenLights[0].sprite);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GeneratorKeyRingHidesWhenTheKeyLeaves()
    {
        Host.Reset();
        Kit.Hero();
        Generator gen = Gen();
        gen.collected = true;
        var key = Kit.Body("key", trigger: true);
        Host.Touch(key, gen.boxcol);
        Host.Frame();
        Assert.True(gen.canvazKey.activeSelf);
        Host.Part(key, gen.boxcol);
        Host.Frame();
        Assert.False(gen.canvazKey.activeSelf);
    }

    [Fact]
    public void DrillTakesSixFusesThenStarts()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        var drill = Kit.Make<GeneratorUnderground>(g => { Trigger(g); g.scrHero = h; });
        var hand = Kit.Body("hand", trigger: true);
        for (int i = 5; i <= 10; i++) h.keys[i] = true;
        for (int i = 0; i < 6; i++) Hit(hand, drill.GetComponent<BoxCollider2D>());
        Assert.Equal(6, drill.state);
        Assert.Equal(drill.spred_3, drill.spren2.sprite);
        Assert.False(drill.animgen.enabled);
        Hit(hand, drill.GetComponent<BoxCollider2D>());
        Assert.Equal(7, drill.state);
        Assert.True(drill.animgen.enabled);
        Assert.True(drill.animDrill.GetBool("go"));
        Assert.Empty(Host.Errors);
    }
}
