/*
 * Exercises the third group of level scripts, one scenario per test. Each test starts with
 * Host.Reset and builds components with Kit. It then drives frames, time and trigger contacts
 * through Host, and asserts on fields, active flags, animator parameters and sounds. Host.Errors
 * is checked last, so a scenario also fails on any error logged along the way. Static helpers such
 * as Wheel, Charge, Box, Gen and Heli supply the wiring each script reads, so tests that share a
 * helper start from the same configuration.
 */
using Steamworks;
using UnityEngine;
using Xunit;

public class Group3Tests
{
    /// <summary>
    /// Creates a bare GameObject and returns its transform; used to fill transform arrays and
    /// targets that only need to exist.
    /// </summary>
    static Transform T(string name = "t") { return new GameObject(name).transform; }

    /// <summary>
    /// Builds a MainScriptUI with the given stage number while inactive, so its own Update does not
    /// run while it serves as a reference.
    /// </summary>
    static MainScriptUI Stage(int stage) { return Kit.Make<MainScriptUI>(m => m.stage = stage, active: false); }

    /// <summary>
    /// Builds an EvilWheel around an existing hero and shares the hero's camera. It adds a cover
    /// with a 0.5 s duration, three track transforms, one ident transform, fixed angles and
    /// rotation speed, and a 0.5 s start delay. It also adds an achievement object named WHEEL,
    /// which the ride test later finds recorded.
    /// </summary>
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

    /// <summary>
    /// Full ride: the hero is hidden after the first frame and shown again once the wheel reaches
    /// state 1. After forcing state 2 and running 20 s, the wheel must be in state 5 with the door
    /// open and its collider off. The hero must be unparented and enabled, and WHEEL recorded.
    /// SteamManager is created first because the achievement is read back through SteamUserStats.
    /// </summary>
    [Fact]
    public void BigWheelRidesUpShootsAndLetsTheHeroOut()
    {
        Host.Reset();
        Kit.Make<SteamManager>();
        Hero h = Kit.Hero();
        EvilWheel w = Wheel(h);
        Host.Frame();
        Assert.False(h.gameObject.activeSelf);
        // One second is enough to pass the 0.5 s start delay set in Wheel.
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

    /// <summary>
    /// The lever acts only when the gun is in state 6. A pass in state 5 leaves the gun unchanged,
    /// while a pass in state 6 moves the gun to 7 and puts the wheel it references into state 2.
    /// </summary>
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
        Kit.Pass(hand, Kit.Trigger(lever));
        Assert.Equal(5, gun.state);
        gun.state = 6;
        Kit.Pass(hand, lever.GetComponent<BoxCollider2D>());
        Assert.Equal(7, gun.state);
        Assert.Equal(2, w.state);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Builds an explosion trigger with an AudioSource, a trigger collider, one explosion and one
    /// flame clip, and one object each to switch on and off; scrExps is left for each test to link.
    /// </summary>
    static ExplodeTrig Charge()
    {
        return Kit.Make<ExplodeTrig>(e =>
        {
            e.gameObject.AddComponent<AudioSource>(); Kit.Trigger(e);
            e.sndExpl = Kit.Clips(1); e.sndFlame = Kit.Clips(1);
            e.toTurnOn = new[] { new GameObject("on") }; e.toTurnOff = new[] { new GameObject("off") };
        });
    }

    [Fact]
    public void ChargesLinkedToEachOtherFireOnceAndResetOnEnable()
    {
        Host.Reset();
        ExplodeTrig a = Charge(), b = Charge();
        // The links form a loop: a lists b and itself, and b lists a back. A single player pass
        // through a must still fire both once.
        a.scrExps = new[] { b, a };
        b.scrExps = new[] { a };
        Kit.Pass(Kit.Body("Player"), a.GetComponent<BoxCollider2D>());
        Assert.True(a.fired && b.fired);
        Assert.True(a.toTurnOn[0].activeSelf);
        Assert.False(b.toTurnOff[0].activeSelf);
        Assert.True(a.psExp.isPlaying);
        // Disabling and then enabling is the reset path: fired goes false, toTurnOn hides again
        // and toTurnOff shows again.
        a.gameObject.SetActive(false);
        a.gameObject.SetActive(true);
        Assert.False(a.fired);
        Assert.False(a.toTurnOn[0].activeSelf);
        Assert.True(a.toTurnOff[0].activeSelf);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Debris compares the vehicle's horizontal speed with collisforsespeedTractor of 10. At 5 it
    /// stays Static and only plays its sound. At 20 it turns Dynamic, moves to the BackNearWalls
    /// layer and pushes the vehicle's x velocity negative. It deactivates itself within 3.1 s, and
    /// enabling it restores Static and the start position (5, 1, 0).
    /// </summary>
    [Fact]
    public void FastVehicleKnocksDebrisAwayAndItComesBackOnEnable()
    {
        Host.Reset();
        // Built inactive, so its own Update never runs and rbspeedX stays exactly what the test
        // sets.
        var vez = Kit.Make<Vezdehod>(v => v.rbspeedX = 20f, active: false);
        var debris = Kit.Make<FallObjects_7>(d =>
        {
            d.rb = d.gameObject.AddComponent<Rigidbody2D>(); d.colBox = d.gameObject.AddComponent<BoxCollider2D>();
            d.scrVezdeh = vez; d.collisforsespeedTractor = 10f; d.multXforce = 100f; d.multYforce = 100f;
            d.transform.position = new Vector3(5f, 1f, 0f);
        });
        var helic = Kit.Body("helic", trigger: true);
        vez.rbspeedX = 5f;
        Kit.Pass(helic, debris.colBox);
        Assert.Equal(RigidbodyType2D.Static, debris.rb.bodyType);
        Assert.True(debris.audSor.isPlaying);
        vez.rbspeedX = 20f;
        Kit.Pass(helic, debris.colBox);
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

    /// <summary>
    /// One player pass turns the flashlight on, marks getted and hides the doll. It plays exactly
    /// one one-shot, which must be the fifth of the five lamp clips.
    /// </summary>
    [Fact]
    public void PlayerPicksUpTheFlashlight()
    {
        Host.Reset();
        var doll = Kit.Make<FlashDollFalling>(d =>
        {
            d.gameObject.AddComponent<AudioSource>(); Kit.Trigger(d); d.sndLamp = Kit.Clips(5); d.everyframe = 3;
            // Starts off so the pass can be seen switching it on.
            d.flashlight.SetActive(false);
        });
        Kit.Pass(Kit.Body("Player"), doll.GetComponent<BoxCollider2D>());
        Assert.True(doll.flashlight.activeSelf);
        Assert.True(doll.getted);
        Assert.False(doll.gameObject.activeSelf);
        Assert.Equal(doll.sndLamp[4], Assert.Single(doll.sor2.OneShots));
        Assert.Empty(Host.Errors);
    }

    static GearBox Box(bool locked)
    {
        // live 3 is the number of hammer hits, keyNum 3 is the hero key slot checked on the key
        // path, and locked chooses between the two paths.
        return Kit.Make<GearBox>(b => { Kit.Trigger(b); b._locked = locked; b.live = 3; b.keyNum = 3; b.sor.clip = new AudioClip(); });
    }

    /// <summary>
    /// Each hammer pass counts as one third of live 3. After one hit the ring shows 1/3 and the
    /// hammer canvas appears; after two the box is still shut. The third hit opens it, sets the
    /// done parameter and shows jumpedOutObject.
    /// </summary>
    [Fact]
    public void UnlockedGearBoxOpensAfterLiveHammerHits()
    {
        Host.Reset();
        GearBox box = Box(false);
        var ham = Kit.Body("ham", trigger: true);
        Kit.Pass(ham, box.GetComponent<BoxCollider2D>());
        Assert.Equal(1f / 3f, box.imgRoundHam.fillAmount, 4);
        Assert.True(box.canvazHam.activeSelf);
        Kit.Pass(ham, box.GetComponent<BoxCollider2D>());
        Assert.False(box.getted);
        Kit.Pass(ham, box.GetComponent<BoxCollider2D>());
        Assert.True(box.getted);
        Assert.True(box.anim.GetBool("done"));
        Assert.True(box.jumpedOutObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// A hand at a locked box without key 3 only shows the cloud, which hides again within 2.1 s.
    /// With key 3 held, the next pass opens the box, clears that key and shows goUnlocked.
    /// </summary>
    [Fact]
    public void LockedGearBoxWantsTheKeyAndSpendsIt()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        GearBox box = Box(true);
        var hand = Kit.Body("hand", trigger: true);
        Kit.Pass(hand, box.GetComponent<BoxCollider2D>());
        Assert.False(box.getted);
        Assert.True(box.cloud.activeSelf);
        Host.Run(2.1f);
        Assert.False(box.cloud.activeSelf);
        h.keys[3] = true;
        Kit.Pass(hand, box.GetComponent<BoxCollider2D>());
        Assert.True(box.getted);
        Assert.False(h.keys[3]);
        Assert.True(box.goUnlocked.activeSelf);
        Assert.Empty(Host.Errors);
    }

    static Generator Gen()
    {
        return Kit.Make<Generator>(g =>
        {
            // keyzzz has five part slots, with three progress sprites and one lamp renderer;
            // timerFixxKey of 1 s is how long the key must stay in contact.
            g.boxcol = Kit.Trigger(g); g.keyzzz = new bool[5]; g.spPred = new[] { new Sprite(), new Sprite(), new Sprite() };
            g.spRenLights = new[] { new GameObject("lamp").AddComponent<SpriteRenderer>() }; g.timerFixxKey = 1f;
        });
    }

    /// <summary>
    /// Five hand passes take the five parts, key 4 last: after four, the generator is not collected
    /// and key 4 is still held. The fifth collects and shows the key cloud. Key contact for just
    /// over 1 s fixes it, and another second lights the lamp with spriteLightOn. After a disable
    /// and enable, the full second is needed again: 0.5 s is not enough, 1.1 s is.
    /// </summary>
    [Fact]
    public void GeneratorTakesFivePartsThenTheKeyAndLightsUp()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        Generator gen = Gen();
        var hand = Kit.Body("hand", trigger: true);
        var key = Kit.Body("key", trigger: true);
        for (int i = 0; i < 5; i++) h.keys[i] = true;
        for (int i = 0; i < 4; i++) Kit.Pass(hand, gen.boxcol);
        Assert.False(gen.collected);
        Assert.True(h.keys[4]);
        Kit.Pass(hand, gen.boxcol);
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
        Host.Part(key, gen.boxcol);
        gen.gameObject.SetActive(false);   // the stage restarts
        gen.gameObject.SetActive(true);
        // Parts are refilled after the restart, one per pass.
        for (int i = 0; i < 5; i++) { h.keys[i] = true; Kit.Pass(hand, gen.boxcol); }
        Host.Touch(key, gen.boxcol);
        Host.Run(0.5f);
        Assert.False(gen.fixxxed);
        Host.Run(0.6f);
        Assert.True(gen.fixxxed);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// With parts already collected, the key ring canvas shows while the key stays in contact and
    /// hides on the frame after it leaves.
    /// </summary>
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

    /// <summary>
    /// Keys 5 through 10 are the six fuses. Six passes bring state to 6 with spred_3 shown and the
    /// generator animator still off. A seventh pass starts it: state 7, animator on and the drill's
    /// go parameter set.
    /// </summary>
    [Fact]
    public void DrillTakesSixFusesThenStarts()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        var drill = Kit.Make<GeneratorUnderground>(g => { Kit.Trigger(g); g.scrHero = h; });
        var hand = Kit.Body("hand", trigger: true);
        for (int i = 5; i <= 10; i++) h.keys[i] = true;
        for (int i = 0; i < 6; i++) Kit.Pass(hand, drill.GetComponent<BoxCollider2D>());
        Assert.Equal(6, drill.state);
        Assert.Equal(drill.spred_3, drill.spren2.sprite);
        Assert.False(drill.animgen.enabled);
        Kit.Pass(hand, drill.GetComponent<BoxCollider2D>());
        Assert.Equal(7, drill.state);
        Assert.True(drill.animgen.enabled);
        Assert.True(drill.animDrill.GetBool("go"));
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Wiring shared by the three helicopter tests: a Rigidbody2D, a trigger, live set true, two
    /// iron-hit clips, fixed frame intervals, a change speed, and the inNear and outNear values.
    /// </summary>
    static HelicopterUnderground Heli(Hero h)
    {
        return Kit.Make<HelicopterUnderground>(c =>
        {
            c.rb = c.gameObject.AddComponent<Rigidbody2D>(); Kit.Trigger(c);
            c.hero = h.gameObject; c.scrHero = h; c.scrMain = Stage(0); c.live = true;
            c.sndIronHit = Kit.Clips(2); c.everyframe = 2; c.everyframe2 = 5; c.speedchanges = 0.1f; c.inNear = -40f; c.outNear = -30f;
        });
    }

    /// <summary>
    /// Key contact for 8 s fixes the hull; 7.9 s is not enough. A hand pass then loads it and
    /// spends key 2. A second pass boards: the hero hides, heroIn shows and the helicopter becomes
    /// the camera target. Key contact for 2 s with life 0.5 raises life to 0.6. Death with velocity
    /// (2, −1) kills the hero, and the death body gets (6, −1).
    /// </summary>
    [Fact]
    public void HelicopterIsFixedFuelledAndBoardedThenCrashes()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        h.keys[2] = true;
        // The hero is flipped to negative x scale; with it, Death is expected to use
        // deathHeroLeft.
        h.transform.localScale = new Vector3(-1, 1, 1);
        HelicopterUnderground heli = Heli(h);
        var col = heli.GetComponent<BoxCollider2D>();
        var key = Kit.Body("key", trigger: true);
        var hand = Kit.Body("hand", trigger: true);
        Host.Touch(key, col);
        Host.Run(7.9f);
        Assert.False(heli.fixxxed);
        Host.Run(0.2f);
        Assert.True(heli.fixxxed);
        Host.Part(key, col);
        Kit.Pass(hand, col);
        Assert.True(heli.loaded);
        Assert.False(h.keys[2]);
        Kit.Pass(hand, col);
        Assert.True(heli.working);
        Assert.False(h.gameObject.activeSelf);
        Assert.True(heli.heroIn.activeSelf);
        Assert.Equal(heli.transform, CameraNovem.init.target);
        heli.life = 0.5f;
        Host.Touch(key, col);
        Host.Run(2f);
        Assert.Equal(0.6f, heli.life, 2);
        heli.rb.velocity = new Vector2(2, -1);
        heli.Death(0);
        Assert.False(heli.live);
        Assert.True(h.isDeath);
        Assert.True(h.deathHeroLeft.activeSelf);
        Assert.Equal(new Vector2(6, -1), h.rbdeathHeroLeft.velocity);
        Assert.False(heli.heroIn.activeSelf);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Layers 21 and 24 on the hull kill the hero within 0.5 s. Layer 8 first only lowers life
    /// below 0.8 and starts the smoke. By 1.5 s every layer has killed the hero, and the helicopter
    /// is dead with sparks playing. Exactly one hero sound has played, so the death happens once.
    /// </summary>
    [Theory]
    [InlineData(8)]
    [InlineData(21)]
    [InlineData(24)]
    public void HelicopterHullContactKillsTheHeroOnce(int layer)
    {
        Host.Reset();
        Hero h = Kit.Hero();
        HelicopterUnderground heli = Heli(h);
        // Skipping the fixing and fuel steps lets the single hand pass board directly.
        heli.fixxxed = heli.loaded = true;
        Kit.Pass(Kit.Body("hand", trigger: true), heli.GetComponent<BoxCollider2D>());
        Assert.True(heli.working);
        var hull = Kit.Make<HelicopterUndergroundAdds>(a => { a.gameObject.AddComponent<BoxCollider2D>(); a.rb = heli.rb; a.scrHelicMain = heli; });
        Host.Touch(Kit.Body("Untagged", layer), hull.GetComponent<BoxCollider2D>());
        Host.Run(0.5f);
        Assert.Equal(layer != 8, h.isDeath);
        if (layer == 8) Assert.True(heli.life < 0.8f && heli.psSmoke.isPlaying);
        Host.Run(1f);
        Assert.True(h.isDeath);
        Assert.False(h.gameObject.activeSelf);
        Assert.False(heli.live);
        Assert.Single(HeroSound.instHeroSound.sor.OneShots);
        Assert.True(hull.psSparks.isPlaying);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// A pass by the train sets jetready. Thirty hammer passes fill the ring to 1 without freeing
    /// the jetpack. The thirty-first frees it: jetPackObj shows at the onboard sprite's position
    /// and that sprite hides.
    /// </summary>
    [Fact]
    public void TrainShutsTheHelicopterAndThirtyOneHammerHitsFreeTheJetpack()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        HelicopterUnderground heli = Heli(h);
        var col = heli.GetComponent<BoxCollider2D>();
        Kit.Pass(Kit.Body("train", trigger: true), col);
        Assert.True(heli.jetready);
        var ham = Kit.Body("ham", trigger: true);
        for (int i = 0; i < 30; i++) Kit.Pass(ham, col);
        Assert.False(heli.jetpacked);
        Assert.Equal(1f, heli.imgRoundHam.fillAmount);
        // Moved so the copied position can be told apart in the assert.
        heli.sprenJetOnBoard.transform.position = new Vector3(3f, 4f, 0f);
        Kit.Pass(ham, col);
        Assert.True(heli.jetpacked);
        Assert.True(heli.jetPackObj.activeSelf);
        Assert.False(heli.sprenJetOnBoard.activeSelf);
        Assert.Equal(new Vector3(3f, 4f, 0f), heli.jetPackObj.transform.position);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// The first player pass sets both rotor speeds to 5 and the go flag. Later passes in the same
    /// enable do nothing, even after go is cleared by hand. Re-enabling sets the rotors back to 2
    /// and allows one more take-off.
    /// </summary>
    [Fact]
    public void PostOfficeHelicopterTakesOffOncePerEnable()
    {
        Host.Reset();
        var heli = Kit.Make<HellicopterPostOffice>(p => { Kit.Trigger(p); p.rotan1 = Kit.Make<RotatorAnim>(); p.rotan2 = Kit.Make<RotatorAnim>(); });
        var player = Kit.Body("Player");
        Kit.Pass(player, heli.GetComponent<BoxCollider2D>());
        Assert.Equal(5f, heli.rotan1.anim.GetFloat("speed"));
        Assert.Equal(5f, heli.rotan2.anim.GetFloat("speed"));
        Assert.True(heli.anim.GetBool("go"));
        heli.anim.SetBool("go", false);
        Kit.Pass(player, heli.GetComponent<BoxCollider2D>());
        Assert.False(heli.anim.GetBool("go"));
        heli.gameObject.SetActive(false);
        heli.gameObject.SetActive(true);
        Assert.Equal(2f, heli.rotan1.anim.GetFloat("speed"));
        Kit.Pass(player, heli.GetComponent<BoxCollider2D>());
        Assert.True(heli.anim.GetBool("go"));
    }

    /// <summary>
    /// With upshift 2, the foam sits 2 units above the player: entering at (−1, 0) puts it at (−1,
    /// 2). While contact lasts it follows to (1, 2). The player leaves from x 1, and the foam stops
    /// on the next frame.
    /// </summary>
    [Fact]
    public void FoamFollowsTheHeroAndStopsOnlyOnARightExit()
    {
        Host.Reset();
        var player = Kit.Body("Player");
        var foam = Kit.Make<FoamHero>(f => { Kit.Trigger(f); f.trHero = player.transform; f.upshift = 2f; });
        var col = foam.GetComponent<BoxCollider2D>();
        player.transform.position = new Vector3(-1f, 0f, 0f);
        Kit.Pass(player, col);
        Assert.True(foam.psFoam.isPlaying);
        Assert.Equal(new Vector3(-1f, 2f, 0f), foam.psFoam.transform.position);
        player.transform.position = new Vector3(1f, 0f, 0f);
        Host.Touch(player, col);
        Host.Frame();
        Assert.Equal(new Vector3(1f, 2f, 0f), foam.psFoam.transform.position);
        Host.Part(player, col);
        Host.Frame();
        Assert.False(foam.psFoam.isPlaying);
    }

    /// <summary>
    /// Position is target plus offset: (5, 5) + (1, 2) = (6, 7) after one frame. The 0.5 s
    /// FTEM_DeadTime object still exists at 0.4 s and is destroyed by 0.6 s. Unity objects convert
    /// to false once destroyed.
    /// </summary>
    [Fact]
    public void FollowerKeepsItsOffsetAndDeadTimeRemovesItsObject()
    {
        Host.Reset();
        var target = T("target");
        var follow = Kit.Make<Follow>(f => { f.target = target; f.offset = new Vector3(1f, 2f, 0f); });
        var dead = Kit.Make<FTEM_DeadTime>(d => d.deadTime = 0.5f);
        target.position = new Vector3(5f, 5f, 0f);
        Host.Frame();
        Assert.Equal(new Vector3(6f, 7f, 0f), follow.transform.position);
        Host.Run(0.4f);
        Assert.True(dead);
        Host.Run(0.2f);
        Assert.False(dead);
    }

    /// <summary>
    /// Needs a floor and one settling frame first. With act held, the action parameter stays false
    /// for 20 frames and becomes true within 2 more.
    /// </summary>
    [Fact]
    public void HammerScriptRestartsAHeldActionAfterTwentyFrames()
    {
        Host.Reset();
        Kit.Floor();
        Hero h = Kit.Hero();
        Kit.Make<HammerCollusionScript>();
        Host.Frame();
        h.act = true;
        Host.Frame(20);
        Assert.False(h.anim.GetBool("action"));
        Host.Frame(2);
        Assert.True(h.anim.GetBool("action"));
        Assert.Empty(Host.Errors);
    }
}
