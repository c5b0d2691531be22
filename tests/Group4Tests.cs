// Group 4: HeroDeathPlatformUpdater.cs to LiftScript.cs (jobs 4.1-4.21 of JOBS.md).
using System.Linq;
using UnityEngine;
using Xunit;

public class Group4Tests
{
    // 4.1
    [Fact]
    public void DollLandingOnPlatformHandsOverToHeroAfterThreeSeconds()
    {
        // After the doll touches a platform, the crow shows, both hinge joints turn off, camera
        // damping becomes 0.7 and two one-shots play. goHero stays hidden at 2.9 s and appears by
        // 3 s at the doll's position (3, −7, 0), while the doll hides.
        Host.Reset();
        var cam = Kit.Make<CameraNovem>();
        BoxCollider2D col = null;
        var doll = Kit.Make<HeroDollFalling>(d =>
        {
            d.gameObject.AddComponent<AudioSource>();
            col = Kit.Trigger(d);
            d.snd_voice = Kit.Clips(1); d.snd_hit = Kit.Clips(1);
            d.e1pos = new Vector2[1]; d.e2pos = new Vector2[1];
            d.goHero.SetActive(false);
            d.transform.position = new Vector3(3, -7, 0);
        });
        // One frame first so the doll's startup runs before the contact.
        Host.Frame();
        Host.Touch(col, Kit.Body("platform"));
        Host.Frame();
        Assert.True(doll.goCrow.activeSelf && !doll.hj_1.enabled && !doll.hj_2.enabled);
        Assert.Equal(0.7f, cam.damping);
        Assert.Equal(2, doll.sor.OneShots.Count);
        Host.Run(2.9f);
        Assert.False(doll.goHero.activeSelf);
        Host.Run(0.1f);
        Assert.True(doll.goHero.activeSelf && !doll.gameObject.activeSelf);
        Assert.Equal(new Vector3(3, -7, 0), doll.goHero.transform.position);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Girl with speed 4 and six fire particle systems and six fire sources, one per volley shot;
    /// noAct decides whether she starts without control.
    /// </summary>
    static HeroGirl Girl(bool noAct)
    {
        return Kit.Make<HeroGirl>(g =>
        {
            g.no_act = noAct; g.speed = 4;
            g.eyes = new Sprite[1];
            g.psesFire = Enumerable.Range(0, 6).Select(_ => new GameObject().AddComponent<ParticleSystem>()).ToArray();
            g.sorFire = Enumerable.Range(0, 6).Select(_ => new GameObject().AddComponent<AudioSource>()).ToArray();
        });
    }

    // 4.2
    [Fact]
    public void GirlVolleyFiresSixShotsOneSecondApartThenGivesControlBack()
    {
        // Holding P starts a volley at one shot per second. After 2 s the count is 2, with the gun
        // firing and control still taken. After 5 s more, all six shots have fired, every fire
        // system and source is playing, control is back, and a CameraShake sits on the main
        // camera.
        Host.Reset();
        Kit.MainCamera();
        var g = Girl(true);
        Host.Hold(KeyCode.P);
        Host.Run(2f);
        Assert.Equal(2, g.count);
        Assert.True(g.objAttack.activeSelf && g.animGun.GetBool("fire") && g.no_act);
        Host.Run(5f);
        Assert.True(g.count == 6 && !g.no_act);
        Assert.True(g.psesFire.All(p => p.isPlaying) && g.sorFire.All(s => s.isPlaying));
        Assert.NotNull(Camera.main.GetComponent<CameraShake>());
    }

    [Fact]
    public void GirlWalksAtAxisTimesSpeedRunsFasterAndFlipsToTheLeft()
    {
        // Velocity x is axis times speed: −1 × 4 = −4, with the scale flipped negative. Holding
        // Run raises it to −6, which is 1.5 times. Releasing Run returns it to −4.
        Host.Reset();
        var g = Girl(false);
        Host.Axis("Horizontal", -1f);
        Host.Frame();
        Assert.Equal(-4f, g.rb.velocity.x);
        Assert.True(g.transform.localScale.x < 0);
        Host.Hold("Run");
        Host.Frame();
        Assert.Equal(-6f, g.rb.velocity.x);
        Host.Let("Run");
        Host.Frame();
        Assert.Equal(-4f, g.rb.velocity.x);
    }

    // 4.5
    [Fact]
    public void RingMyBellPlaysTheBell()
    {
        // Creating HeroSound sets the static instHeroSound; RingMyBell plays sndBell once as a
        // one-shot.
        Host.Reset();
        var s = Kit.Make<HeroSound>(h => h.volBell = 0.8f);
        Assert.Same(s, HeroSound.instHeroSound);
        s.RingMyBell();
        Assert.Equal(new[] { s.sndBell }, s.sor.OneShots);
    }

    /// <summary>The level's UI script, unwoken: its sound and story members as the level holds them.</summary>
    static MainScriptUI Ui()
    {
        // Assigned to mainInst by hand because the script stays inactive; Letter below reaches the
        // UI only through mainInst.
        var ui = Kit.Make<MainScriptUI>(null, null, false);
        MainScriptUI.mainInst = ui;
        return ui;
    }

    // 4.7
    [Fact]
    public void HoldingRunInsideTheTutorialCloudDismissesIt()
    {
        // The cloud appears on contact with the hint-appear sound. Holding Run for tmr 0.5 s
        // dismisses it; 0.4 s is not enough. The last sound is hint-hide.
        Host.Reset();
        var ui = Ui();
        var hero = Kit.Body("Player");
        BoxCollider2D col = null;
        var h = Kit.Make<HintTemp>(t => { t.scrMain = ui; t.colHero = hero; t.tmr = 0.5f; col = Kit.Trigger(t); });
        Host.Touch(col, hero);
        Host.Frame();
        Assert.True(h.cloud.activeSelf);
        Assert.Equal(new[] { ui.sndHintAppear }, ui.sor.OneShots);
        Host.Hold("Run");
        Host.Run(0.4f);
        Assert.False(h.done);
        Host.Run(0.2f);
        Assert.True(h.done && !h.cloud.activeSelf);
        Assert.Equal(ui.sndHintHide, ui.sor.OneShots.Last());
    }

    // 4.9
    [Fact]
    public void LetterOpensTheStoryAndItsLastPageClosesIt()
    {
        // A hand touch takes the letter: it hides, its go parameter is set, time pauses at scale 0
        // and the story panel opens with letnum 1. letternum 1 selects index 1 of scrLettUIbox, so
        // index 0 can stay null.
        Host.Reset();
        var ui = Ui();
        Kit.Make<HeroSound>();
        var box = Kit.Make<LetterUIbox>(b =>
        {
            b.page0 = new[] { new GameObject("i0"), new GameObject("i1") };
            b.imgsALL = b.page0;
        }, null, false);
        ui.scrLettUIbox = new[] { null, box };
        BoxCollider2D col = null;
        var letter = Kit.Make<Letter>(l => { l.letternum = 1; l.trigname = "go"; col = Kit.Trigger(l); });
        Host.Touch(col, Kit.Body("hand"));
        Host.Frame();
        Assert.True(letter.getted && !letter.gameObject.activeSelf && letter.anim.GetBool("go"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(ui.panelStory.activeSelf && ui.letnum == 1);

        // Enabling the box shows only the first of its two pages. StoryGoOn shows the second;
        // StoryGoOn on the last page closes the panel and the box and sets time scale back to 1.
        box.gameObject.SetActive(true);
        Assert.True(box.page0[0].activeSelf && !box.page0[1].activeSelf);
        box.StoryGoOn();
        Assert.True(box.page0[1].activeSelf && ui.panelStory.activeSelf);
        box.StoryGoOn();
        Assert.True(!ui.panelStory.activeSelf && !box.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    // 4.13
    [Fact]
    public void PultMovesTheLiftOneFloorAndItStopsThere()
    {
        // With floors 0 and 5 and speed 3, an up press makes the lift Dynamic at (0, 3). At 5.01,
        // just past floor 5, FixedUpdate snaps y to 5 and makes the body Kinematic. Because 5 is
        // the top floor, it also clears upPushed and sets the pult's upper limit. A further second
        // leaves the lift there.
        Host.Reset();
        var pult = Kit.Make<ControlPult>();
        var lift = Kit.Make<LiftScript>(l =>
        {
            l.gameObject.AddComponent<Rigidbody2D>();
            l.controlPult = pult; l.arrFloors = new[] { 0f, 5f }; l.speedVertical = 3;
        });
        Assert.True(pult.isDownLimPosition);
        pult.buttonParaneter = 1;
        Host.Frame();
        // Released after one frame, like a short press.
        pult.buttonParaneter = 0;
        Assert.True(pult.upPushed);
        Assert.Equal(RigidbodyType2D.Dynamic, lift.rb.bodyType);
        Assert.Equal(new Vector2(0, 3), lift.rb.velocity);
        lift.transform.position = new Vector3(0, 5.01f, 0);
        Host.Send(lift, "FixedUpdate");
        Assert.Equal(5f, lift.transform.position.y);
        Assert.Equal(RigidbodyType2D.Kinematic, lift.rb.bodyType);
        Assert.True(!pult.upPushed && pult.isUpLimPosition);
        Host.Run(1f);
        Assert.Equal(5f, lift.transform.position.y);
    }

    // 4.14
    [Fact]
    public void LeverPlatformsDriveTheirSlidersAgainstTheLever()
    {
        // Lever move 1 drives the floor slider at −speed, −5, and the hanging lift's two sliders
        // at −2 and −3; the hang animator's hor becomes 1.
        Host.Reset();
        // Built inactive, so its own Update cannot change move during the test.
        var lev = Kit.Make<Lever>(null, null, false);
        lev.move = 1;
        var floor = Kit.Make<LiftFloor>(f => { f.lev = lev; f.speed = 5; });
        var hang = Kit.Make<LiftHang>(h => { h.levHor = lev; h.levVer = lev; h.speedHor = 2; h.speedVer = 3; });
        Host.Frame();
        Assert.Equal(-5f, floor.sj.motor.motorSpeed);
        Assert.Equal(-2f, hang.slj1.motor.motorSpeed);
        Assert.Equal(-3f, hang.slj2.motor.motorSpeed);
        Assert.Equal(1f, hang.anim.GetFloat("hor"));
    }

    // 4.15
    [Fact]
    public void PultStepsTheConveyorByThreeUpToTwelve()
    {
        // With the button left held, each step adds 3. After one frame the belt speed is 3, the
        // animator speed −3/2.35 and the pitch 3/8. Within 2.5 s it reaches 12 and the pult
        // reports its upper limit, so 12 is the top.
        Host.Reset();
        var pult = Kit.Make<ControlPult>();
        var belt = Kit.Make<KonveerScript>(k =>
        {
            k.gameObject.AddComponent<Animator>();
            k.gameObject.AddComponent<SurfaceEffector2D>();
            k.controlPult = pult;
        });
        var eff = belt.GetComponent<SurfaceEffector2D>();
        pult.buttonParaneter = 1;
        Host.Frame();
        Assert.Equal(3f, eff.speed);
        Assert.Equal(-3f / 2.35f, belt.anim.GetFloat("speed"), 4);
        Assert.Equal(3f / 8f, belt.sor.pitch, 4);
        Host.Run(2.5f);
        Assert.Equal(12f, eff.speed);
        Assert.True(pult.isUpLimPosition);
    }

    /// <summary>
    /// Builds the valve puzzle around a roll mechanism with the given solved flag, a magpie trigger
    /// and a postman; the trigger collider comes back through col.
    /// </summary>
    static KranTubePuzzle Kran(bool solved, out BoxCollider2D col)
    {
        var roll = Kit.Make<RollTybeMechanism>(r => r.solved = solved);
        var tr = Kit.Make<MagpieTrigger>();
        var postman = Kit.Make<PostmanOld>();
        BoxCollider2D c = null;
        var k = Kit.Make<KranTubePuzzle>(p => { p.scrRoll = roll; p.scrMagTr = tr; p.scrPostman = postman; c = Kit.Trigger(p); });
        col = c;
        return k;
    }

    // 4.17
    [Fact]
    public void SolvedValveScaresTheCrowsAndStopsThePostmanGrumbling()
    {
        // With the roll solved, a hand touch finishes the puzzle. The three vor objects hide, the
        // magpie trigger activates, the postman stops vorchanie and the main state becomes 1. The
        // crows fly with one crow-out sound. done is set only on the next touch after leaving, and
        // that touch plays no second crow sound.
        Host.Reset();
        var k = Kran(true, out BoxCollider2D col);
        Assert.True(k.scrPostman.vorchanie);
        var hand = Kit.Body("hand");
        Host.Touch(col, hand);
        Host.Frame();
        Assert.True(k.done && !k.vor1.activeSelf && !k.vor2.activeSelf && !k.vor3.activeSelf && k.scrMagTr.active);
        Assert.False(k.scrPostman.vorchanie);
        Assert.Equal(1, k.animMain.GetInteger("state"));
        Assert.True(k.psCrows.isPlaying);
        Assert.Equal(new[] { k.sndCrowOut }, k.sorCrow.OneShots);
        Assert.False(k.anim.GetBool("done"));
        Host.Part(col, hand);
        Host.Frame();
        Host.Touch(col, hand);
        Host.Frame();
        Assert.True(k.anim.GetBool("done"));
        Assert.Single(k.sorCrow.OneShots);
    }

    [Fact]
    public void ValveTurnedBeforeTheRollIsSolvedOnlyPuffs()
    {
        // Before the roll is solved, a touch only runs the go animation and changes nothing else;
        // SoundPlay then plays the small steam alone.
        Host.Reset();
        var k = Kran(false, out BoxCollider2D col);
        Host.Touch(col, Kit.Body("hand"));
        Host.Frame();
        Assert.True(k.anim.GetBool("go") && !k.done && k.vor1.activeSelf && !k.scrMagTr.active && k.scrPostman.vorchanie);
        k.SoundPlay();
        Assert.True(k.psSteamSmall.isPlaying && !k.psSteamBig.isPlaying);
    }

    // 4.19
    [Fact]
    public void LampFollowsItsButton()
    {
        // Each frame copies the button's isPushed to the lamp: on while pushed, off once released.
        Host.Reset();
        var button = Kit.Make<SimpleButtonScript>();
        var lamp = Kit.Make<LampNumScript>(l => l.button = button);
        Host.Frame();
        Assert.False(lamp.sprLampOn.activeSelf);
        button.isPushed = true;
        Host.Frame();
        Assert.True(lamp.sprLampOn.activeSelf);
        button.isPushed = false;
        Host.Frame();
        Assert.False(lamp.sprLampOn.activeSelf);
    }

    [Fact]
    public void PadIndicatorCountsOnlyNamedJoysticksAndRechecksEachSecond()
    {
        // At first both the renderer and the image show spNotCon, with go_0 active. After a
        // second, named entry appears, 1.1 s is enough for the periodic check to switch both to
        // spCon and go_1.
        Host.Reset();
        Host.Joysticks("");
        var j = Kit.Make<JoysticConnectOrNot>(c => { c.spCon = new Sprite(); c.spNotCon = new Sprite(); });
        Assert.Same(j.spNotCon, j.spren.sprite);
        Assert.Same(j.spNotCon, j.img.sprite);
        Assert.True(j.go_0.activeSelf && !j.go_1.activeSelf);
        Host.Joysticks("", "Pad");
        Host.Run(1.1f);
        Assert.Same(j.spCon, j.spren.sprite);
        Assert.True(!j.go_0.activeSelf && j.go_1.activeSelf);
    }

    // 4.20
    [Fact]
    public void GunEventFiresTheGunAndItsSound()
    {
        // Gun1 plays the first gun system only, plus sndGun on the titan source.
        Host.Reset();
        var s = Kit.Make<LastSceneTemp>();
        s.Gun1();
        Assert.True(s.psGun.isPlaying && !s.psGun2.isPlaying);
        Assert.Equal(new[] { s.sndGun }, s.sorTitan.OneShots);
    }

    // 4.21
    [Fact]
    public void PlanePastTheRightLimitRespawnsAtTheLeftLimit()
    {
        // With the camera at x 100 and the plane at z 500, the first frame sets horLim to 740 and
        // sortingOrder to −500, the negated z. A plane at x 841, one past 100 + 740, moves on the
        // next frame to 100 − 740 = −640. With notrandomZ set, z stays 500.
        Host.Reset();
        var p = Kit.Make<Level7_PLANES>(l =>
        {
            l.gameObject.AddComponent<SpriteRenderer>();
            l.gameObject.AddComponent<AudioSource>();
            l.notrandomZ = true; l.speed = 10;
            l.transform.position = new Vector3(0, 0, 500);
            l.trCam.position = new Vector3(100, 20, -10);
        });
        Host.Frame();
        Assert.Equal(740f, p.horLim, 3);
        Assert.Equal(-500, p.spren.sortingOrder);
        p.tr.position = new Vector3(100 + 741, 5, 500);
        Host.Frame();
        Assert.Equal(100 - 740f, p.tr.position.x, 3);
        Assert.Equal(500f, p.tr.position.z);
    }

    // 4.11, LadderWalkThrough
    [Fact]
    public void HoldingDownInsideTheWalkThroughDropsThePlayerThroughTheFloor()
    {
        // Inside the trigger and above it, the floor collider is on. Holding the vertical axis at
        // −1 turns it off on the next frame, so the player drops through.
        Host.Reset();
        BoxCollider2D col = null;
        var w = Kit.Make<LadderWalkThrough>(l => { l.shiftY = 1; col = Kit.Trigger(l); });
        var player = Kit.Body("Player");
        player.transform.position = new Vector3(0, 2, 0);
        Host.Touch(col, player);
        Host.Frame();
        Assert.True(w.colFlor.enabled);
        Host.Axis("Vertical", -1f);
        Host.Frame();
        Assert.False(w.colFlor.enabled);
    }

    /// <summary>
    /// The collider sits at y −1 with shiftY 1, and the target's parent at y −10. The floor state
    /// is decided on the entry frame from the player's height and the vertical axis.
    /// </summary>
    [Theory]
    [InlineData(2f, 0f, true)]    // above: the floor holds
    [InlineData(-3f, 1f, true)]   // well below, holding up: the floor holds
    [InlineData(-3f, 0f, false)]  // well below: it lets him through
    [InlineData(-12f, 0f, false)] // under the target's parent: through
    public void WalkThroughDecidesTheFloorOnEntryByHeight(float y, float vertical, bool floor)
    {
        Host.Reset();
        BoxCollider2D col = null;
        var w = Kit.Make<LadderWalkThrough>(l => { l.shiftY = 1; col = Kit.Trigger(l); });
        w.transform.position = new Vector3(0, -1, 0);
        var parent = new GameObject("ladder").transform;
        parent.position = new Vector3(0, -10, 0);
        w.target.SetParent(parent);
        var player = Kit.Body("Player");
        player.transform.position = new Vector3(0, y, 0);
        Host.Axis("Vertical", vertical);
        Host.Touch(col, player);
        Host.Frame();
        Assert.Equal(floor, w.colFlor.enabled);
    }

    // 4.3
    [Fact]
    public void FootTriggerTracksTheGroundBodyOnGroundLayersOnly()
    {
        // Only the layer 11 body counts as ground. Touching the layer 0 body leaves groundRB null.
        // Touching the layer 11 body stores its Rigidbody2D, and leaving clears it.
        Host.Reset();
        var hero = Kit.Hero();
        BoxCollider2D foot = null;
        Kit.Make<HeroGrounding>(g => { g.scrHero = hero; foot = Kit.Trigger(g); });
        var wall = Kit.Body("Untagged", 0);
        wall.gameObject.AddComponent<Rigidbody2D>();
        var plat = Kit.Body("Untagged", 11);
        var rb = plat.gameObject.AddComponent<Rigidbody2D>();
        Host.Touch(foot, wall);
        Host.Frame();
        Assert.Null(hero.groundRB);
        Host.Touch(foot, plat);
        Host.Frame();
        Assert.Same(rb, hero.groundRB);
        Host.Part(foot, plat);
        Host.Frame();
        Assert.Null(hero.groundRB);
    }

    /// <summary>
    /// Cart tagged pull with a Rigidbody2D, wheelForce 200 and both wheel motors on; the collider
    /// is added after creation and returned through col.
    /// </summary>
    static Katalka Cart(out BoxCollider2D col)
    {
        var cart = Kit.Make<Katalka>(k =>
        {
            k.gameObject.tag = "pull";
            k.gameObject.AddComponent<Rigidbody2D>();
            k.wheelForce = 200;
            k.wj1.useMotor = k.wj2.useMotor = true;
        });
        col = cart.gameObject.AddComponent<BoxCollider2D>();
        return cart;
    }

    // 4.4
    [Fact]
    public void HandsTakeTheCartFromItsMotorAndGiveItBackOnLeaving()
    {
        // Hand contact with the cart puts the hero in push mode with the pushing animation, takes
        // both wheel motors off, marks pushByHands and stores the cart's body as curpushRB.
        // Leaving undoes each of these.
        Host.Reset();
        var hero = Kit.Hero();
        BoxCollider2D hand = null;
        Kit.Make<HeroPush>(p => { p.scrHero = hero; hand = Kit.Trigger(p); });
        var cart = Cart(out BoxCollider2D col);
        Host.Touch(hand, col);
        Host.Frame();
        Assert.True(hero.push && hero.anim.GetBool("pushing") && !cart.wj1.useMotor && !cart.wj2.useMotor && cart.pushByHands);
        Assert.Same(cart.GetComponent<Rigidbody2D>(), hero.curpushRB);
        Host.Part(hand, col);
        Host.Frame();
        Assert.True(cart.wj1.useMotor && !cart.pushByHands && !hero.push && hero.curpushRB == null);
    }

    [Fact]
    public void CartMotorFollowsItsLeverWhileNotPushed()
    {
        // While not pushed, the motor speed is −leverParameter × wheelForce: 0.5 × 200 gives −100
        // on both wheels. After DisableUseMotor, a lever of 1 no longer changes it.
        Host.Reset();
        Kit.Hero();
        var lever = Kit.Make<Lever>(null, null, false);
        var cart = Cart(out _);
        cart.lever = lever;
        lever.leverParameter = 0.5f;
        Host.Frame();
        Assert.Equal(-100f, cart.wj1.motor.motorSpeed);
        Assert.Equal(-100f, cart.wj2.motor.motorSpeed);
        cart.DisableUseMotor();
        lever.leverParameter = 1f;
        Host.Frame();
        Assert.Equal(-100f, cart.wj1.motor.motorSpeed);
    }

    // 4.6
    [Fact]
    public void HintBubbleShowsTheCountdownWhileTheTimerRuns()
    {
        // With timerOFHINT 3, enabling the hint shows the countdown and places it at (2, 3, 0).
        // With the timer at 0, enabling shows the hint itself, using spriteHints[numOfHint], here
        // index 1.
        Host.Reset();
        var hero = Kit.Hero();
        var hint = hero.scrHint;
        hero.timerOFHINT = 3;
        hint.gameObject.SetActive(true);
        Assert.True(hint.goCount.activeSelf && !hint.goHint.activeSelf);
        Assert.Equal(new Vector3(2, 3, 0), hint.transform.position);
        hint.gameObject.SetActive(false);
        hero.timerOFHINT = 0;
        hint.numOfHint = 1;
        hint.gameObject.SetActive(true);
        Assert.True(!hint.goCount.activeSelf && hint.goHint.activeSelf);
        Assert.Same(hint.spriteHints[1], hint.spRen.sprite);
    }

    // 4.7
    [Fact]
    public void LadderCloudGoesWhenTheHeroClimbs()
    {
        // The cloud shows on contact. Once the ladder's entry has run and ledding is set, the next
        // frame marks the hint done and plays the hide sound.
        Host.Reset();
        var hero = Kit.Hero();
        var ui = Ui();
        BoxCollider2D col = null;
        var h = Kit.Make<HintTempLedder>(t => { t.scrMain = ui; t.scrHero = hero; col = Kit.Trigger(t); });
        var player = Kit.Body("Player");
        Host.Touch(col, player);
        Host.Frame();
        Assert.True(h.cloud.activeSelf);
        Kit.Make<Ledder>(l => l.scrHero = hero).onTriggerEnterFunction();
        hero.ledding = true;
        Host.Frame();
        Assert.True(h.done && !h.cloud.activeSelf);
        Assert.Equal(ui.sndHintHide, ui.sor.OneShots.Last());
    }

    /// <summary>
    /// Item keyed to slot 2. staticRB also decides the collider: a trigger for a static item, solid
    /// otherwise, and the non-static one is expected to be Dynamic.
    /// </summary>
    static InterObj Item(Hero hero, bool staticRB, out BoxCollider2D col)
    {
        BoxCollider2D c = null;
        var item = Kit.Make<InterObj>(i =>
        {
            i.scrHero = hero; i.staticRB = staticRB; i.numKey = 2;
            c = i.gameObject.AddComponent<BoxCollider2D>();
            c.isTrigger = staticRB;
        });
        col = c;
        return item;
    }

    // 4.8
    [Fact]
    public void HandTakesTheItemAndTheBrokenLiftUsesIt()
    {
        // A hand takes the static item: key 2 is set, its image shows, the item hides and the bell
        // plays. At the broken lift, the player alone only shows the gear cloud. A hand holding
        // key 2 then installs the gear, shows the pult, starts the animator, disables the lift
        // collider and spends the key.
        Host.Reset();
        var hero = Kit.Hero();
        var item = Item(hero, true, out BoxCollider2D col);
        var hand = Kit.Body("hand", 0, true);
        Host.Touch(col, hand);
        Host.Frame();
        Assert.True(hero.keys[2] && !item.gameObject.activeSelf && hero.imgKeys[2].enabled);
        Assert.Contains(HeroSound.instHeroSound.sndBell, HeroSound.instHeroSound.sor.OneShots);

        BoxCollider2D lcol = null;
        var lift = Kit.Make<LiftQuest>(q => { q.numKey = 2; lcol = Kit.Trigger(q); });
        lift.anim.enabled = false;
        var player = Kit.Body("Player");
        Host.Touch(lcol, player);
        Host.Frame();
        Assert.True(lift.cloudGear.activeSelf && !lift.goPult.activeSelf);
        Host.Touch(lcol, hand);
        Host.Frame();
        Assert.True(lift.goPult.activeSelf && lift.gear.activeSelf && lift.anim.enabled && !lift.colBox.enabled && !lift.cloudGear.activeSelf);
        Assert.False(hero.keys[2]);
    }

    [Fact]
    public void ThrownItemIsCollectedByTheHeroOnlyAfterItLanded()
    {
        // A thrown item that touches the layer 10 player body is not collected while still in
        // flight. After it has touched the floor, the next player contact collects it into key 2
        // and hides it.
        Host.Reset();
        var hero = Kit.Hero();
        var item = Item(hero, false, out BoxCollider2D col);
        Assert.Equal(RigidbodyType2D.Dynamic, item.rb.bodyType);
        var body = Kit.Body("Player", 10);
        Host.Touch(col, body);
        Host.Frame();
        Assert.True(item.gameObject.activeSelf && !hero.keys[2]);
        Host.Part(col, body);
        Host.Touch(col, Kit.Floor());
        Host.Frame();
        Host.Touch(col, body);
        Host.Frame();
        Assert.True(!item.gameObject.activeSelf && hero.keys[2]);
    }

    // 4.10
    [Fact]
    public void JetpackPickupEquipsTheJetAndTheDeactivatorRemovesIt()
    {
        // A hand pickup enables the jet and the hero's jet flag, hides the pickup, sets camera
        // damping to 0.2 and targets the pickup's targ. A second activator with
        // _static_Deactivator removes the jet as soon as it is made and puts damping back to 0.7.
        Host.Reset();
        var hero = Kit.Hero();
        var jet = new GameObject("jet");
        jet.SetActive(false);
        BoxCollider2D col = null;
        var pick = Kit.Make<JetPackActivator>(j => { j.scrHero = hero; j.jet = jet; j.scrCam = hero.scrCam; col = Kit.Trigger(j); });
        Host.Touch(col, Kit.Body("hand", 0, true));
        Host.Frame();
        Assert.True(hero.jet && jet.activeSelf && !pick.gameObject.activeSelf);
        Assert.Equal(0.2f, hero.scrCam.damping);
        Assert.Same(pick.targ, hero.scrCam.target);
        Kit.Make<JetPackActivator>(j => { j._static_Deactivator = true; j.scrHero = hero; j.jet = jet; j.scrCam = hero.scrCam; });
        Assert.True(!hero.jet && !jet.activeSelf);
        Assert.Equal(0.7f, hero.scrCam.damping);
    }

    // 4.11
    [Fact]
    public void LadderGivesTheHeroItsTargetAndLimitsAndTakesThemBackOnExit()
    {
        // Entering with the stand collider gives the hero this ladder's direction, target and
        // limits. Leaving clears them and sets gravity scale back to 10, even though the test had
        // set it to 0.
        Host.Reset();
        var hero = Kit.Hero();
        BoxCollider2D col = null;
        var led = Kit.Make<Ledder>(l => { l.right = true; col = Kit.Trigger(l); });
        Host.Frame();
        Host.Touch(col, hero.colStand);
        Host.Frame();
        Assert.True(hero.ledder && hero.scrled == led && hero.right);
        Assert.Same(led.target, hero.targetMain);
        Assert.Same(led.upLim, hero.ledlimUp);
        Assert.Same(led.downLim, hero.ledlimDown);
        hero.rb.gravityScale = 0;
        Host.Part(col, hero.colStand);
        Host.Frame();
        Assert.True(!hero.ledder && hero.scrled == null && hero.ledlimUp == null);
        Assert.Equal(10f, hero.rb.gravityScale);
    }

    [Fact]
    public void LadderTopKeepsAClimberAndLaddersIgnoreAHeroAtALever()
    {
        // The top trigger assigns its ladder, and a hero already climbing keeps it on leaving the
        // top trigger. After the ladder's exit has run, a hero at a lever (onPulting) gets no
        // ladder from a new entry.
        Host.Reset();
        var hero = Kit.Hero();
        var led = Kit.Make<Ledder>();
        BoxCollider2D col = null;
        Kit.Make<LedderTopTrigger>(t => { t.ledderScript = led; col = Kit.Trigger(t); });
        Host.Frame();
        Host.Touch(col, hero.colStand);
        Host.Frame();
        Assert.True(hero.scrled == led);
        hero.ledding = true;
        Host.Part(col, hero.colStand);
        Host.Frame();
        Assert.True(hero.scrled == led && hero.ledder);
        led.onTriggerExitFunction();
        hero.onPulting = true;
        Host.Touch(col, hero.colStand);
        Host.Frame();
        Assert.True(hero.scrled == null && !hero.ledder);
    }

    // 4.12
    [Fact]
    public void FreeLeverEasesBackToZeroAndFixedLeverStays()
    {
        // From 1, the free lever is 0.5 after 5 frames and exactly 0 after 6 more, so it eases
        // back without going below zero. The fixed lever stays at 1, with its IK point at
        // IKStartPos + (0.8, 1, 0). SetLeverParameter(1) on the free lever leaves it at 0.
        Host.Reset();
        Kit.Hero();
        var free = Kit.Make<Lever>();
        var fix = Kit.Make<Lever>(l => { l.isFixLever = true; l.leverParameter = 1; });
        Host.Frame();
        free.leverParameter = 1;
        Host.Frame(5);
        Assert.Equal(0.5f, free.leverParameter, 3);
        Host.Frame(6);
        Assert.Equal(0f, free.leverParameter);
        Assert.Equal(1f, fix.leverParameter);
        Assert.Equal(fix.IKStartPos.position + new Vector3(0.8f, 1f, 0), fix.leverIK.position);
        free.SetLeverParameter(1);
        Assert.Equal(0f, free.leverParameter);
    }

    [Fact]
    public void HeroWorkingTheLeverMovesItAndLeavingClearsMove()
    {
        // Touching the lever makes the hero onPult with this lever. Holding Action and right for
        // 0.6 s turns it past 0.5, with move equal to leverParameter. Leaving sets move to 0 and
        // releases the hero.
        Host.Reset();
        var hero = Kit.Hero();
        BoxCollider2D col = null;
        var lev = Kit.Make<Lever>(l => { col = Kit.Trigger(l); });
        Host.Frame();
        Host.Touch(col, hero.colStand);
        Host.Frame();
        Assert.True(hero.onPult && hero.lever == lev);
        Host.Hold("Action");
        Host.Axis("Horizontal", 1f);
        Host.Run(0.6f);
        Assert.True(hero.onPulting && lev.leverParameter > 0.5f);
        Assert.Equal(lev.leverParameter, lev.move);
        Host.Part(col, hero.colStand);
        Host.Frame();
        Assert.True(lev.move == 0 && hero.lever == null && !hero.onPulting);
    }

    // 4.16
    [Fact]
    public void UnlockedLastLiftTakesTheHeroToTheOtherFloor()
    {
        // While locked, up input at the lift does nothing. After SetUnlock, the next frame hides
        // the hero and starts the up ride. The hero reappears at trUp (5, 20, 0) between 2.4 s and
        // 2.5 s later, with door_Up hidden and inside cleared.
        Host.Reset();
        var hero = Kit.Body("Player");
        BoxCollider2D col = null;
        var lift = Kit.Make<Lift_LastLev>(l => { l.goHero = hero.gameObject; l.trUp.position = new Vector3(5, 20, 0); col = Kit.Trigger(l); });
        Host.Touch(col, hero);
        Host.Axis("Vertical", 1f);
        Host.Frame(2);
        Assert.True(hero.gameObject.activeSelf && lift.locked);
        lift.SetUnlock();
        Host.Frame();
        Assert.True(!hero.gameObject.activeSelf && lift.inside && lift.up && lift.anim.GetBool("up"));
        Host.Axis("Vertical", 0f);
        Host.Run(2.4f);
        Assert.False(hero.gameObject.activeSelf);
        Host.Run(0.1f);
        Assert.True(hero.gameObject.activeSelf && !lift.inside && !lift.door_Up.activeSelf);
        Assert.Equal(new Vector3(5, 20, 0), hero.transform.position);
    }

    [Fact]
    public void WashLiftCarriesTheHeroUntilFinish()
    {
        // Contact parents the hero to lift, moves it to target (1, 2, 0), turns cldrs on and sets
        // state 1. Finish unparents the hero and swaps coverdown for coverdownC.
        Host.Reset();
        var hero = Kit.Body("Player");
        BoxCollider2D col = null;
        var lift = Kit.Make<LiftAfterWash>(l => { l.hero = hero.gameObject; l.target.transform.position = new Vector3(1, 2, 0); col = Kit.Trigger(l); });
        Host.Touch(col, hero);
        Host.Frame();
        Assert.Same(lift.lift, hero.transform.parent);
        Assert.True(lift.inlift && lift.cldrs.activeSelf && lift.anim.GetInteger("state") == 1);
        Assert.Equal(new Vector3(1, 2, 0), hero.transform.position);
        lift.Finish();
        Assert.Null(hero.transform.parent);
        Assert.True(!lift.inlift && lift.coverdownC.activeSelf && !lift.coverdown.activeSelf);
    }

    // 4.18
    static MovingPlatform Plat() => Kit.Make<MovingPlatform>(c =>
    {
        // Each platform gets a Rigidbody2D and an upper limit at y 100, far beyond where the test
        // runs it.
        c.gameObject.AddComponent<Rigidbody2D>();
        c.upLim.position = new Vector3(0, 100, 0);
    });

    [Fact]
    public void PlatformsSlowAndStopWhileTheHeroIsDeadAndRestartAfter()
    {
        // After the hero dies, the platforms keep moving for 15 frames with speedToDown slowed to
        // 0.25, and stop on the 16th. They then hold their heights for 10 frames. Re-activating
        // the hero restarts them at speedToDown 4.
        Host.Reset();
        var hero = Kit.Hero();
        var plats = new[] { Plat(), Plat() };
        Kit.Make<HeroDeathPlatformUpdater>(u => u.mPlatArr = plats);
        Host.Frame();
        hero.Death();
        Host.Frame(15);
        Assert.True(plats.All(p => p.enableMoving));
        Assert.Equal(0.25f, plats[0].speedToDown, 4);
        Host.Frame();
        Assert.True(plats.All(p => !p.enableMoving));
        var ys = plats.Select(p => p.transform.position.y).ToArray();
        Host.Frame(10);
        Assert.Equal(ys, plats.Select(p => p.transform.position.y));
        hero.gameObject.SetActive(true);
        Host.Frame();
        Assert.True(plats.All(p => p.enableMoving && p.speedToDown == 4));
    }

    // 4.13
    [Fact]
    public void ButtonDoorOpensWhileHeldAndClosesWhenReleased()
    {
        // While the button is pushed, the door rises at 5. At 13.05, FixedUpdate snaps it to 13
        // and makes it Kinematic, and it stays there. Releasing the button sends it down at −5.
        Host.Reset();
        var button = Kit.Make<SimpleButtonScript>();
        var door = Kit.Make<IronDoorScript>(d =>
        {
            d.gameObject.AddComponent<Rigidbody2D>();
            d.button = button; d.speedVertical = 5;
        });
        button.isPushed = true;
        Host.Frame();
        Assert.Equal(RigidbodyType2D.Dynamic, door.rb.bodyType);
        Assert.Equal(new Vector2(0, 5), door.rb.velocity);
        door.transform.position = new Vector3(0, 13.05f, 0);
        Host.Send(door, "FixedUpdate");
        Assert.Equal(13f, door.transform.position.y);
        Assert.Equal(RigidbodyType2D.Kinematic, door.rb.bodyType);
        Host.Frame(10);
        Assert.Equal(13f, door.transform.position.y);
        button.isPushed = false;
        Host.Frame();
        Assert.Equal(new Vector2(0, -5), door.rb.velocity);
    }

    [Fact]
    public void MoveBackDoorFollowsItsLeverThenReturnsAfterThePause()
    {
        // Lever 0.5 drives the door up at 0.5 × 3 = 1.5. Once let go, it stays still and Kinematic
        // through 0.8 s. By 1 s, with moveToBack set, it turns Dynamic and moves down at −2.
        Host.Reset();
        Kit.Hero();
        var lever = Kit.Make<Lever>(null, null, false);
        var door = Kit.Make<LiftScript>(l =>
        {
            l.gameObject.AddComponent<Rigidbody2D>();
            l.lever = lever; l.moveToBack = true; l.arrFloors = new[] { 0f, 6f }; l.speedVertical = 3;
        });
        lever.leverParameter = 0.5f;
        Host.Frame();
        Assert.Equal(new Vector2(0, 1.5f), door.rb.velocity);
        lever.leverParameter = 0;
        Host.Frame();
        float y = door.transform.position.y;
        Host.Run(0.8f);
        Assert.Equal(RigidbodyType2D.Kinematic, door.rb.bodyType);
        Assert.Equal(y, door.transform.position.y);
        Host.Run(0.2f);
        Assert.Equal(RigidbodyType2D.Dynamic, door.rb.bodyType);
        Assert.Equal(new Vector2(0, -2), door.rb.velocity);
    }

    // 4.15
    [Fact]
    public void BeltCarriesTheHeroAndItsLeversSetTheSpeed()
    {
        // Standing on a belt of speed 4.7 gives the hero konveerSpeed 4.54; leaving zeroes it and
        // keeps 4.54 in konveerSpeedGT. A free lever at 0.5 sets the belt to 2.35, half of 4.7. A
        // fixed lever maps 1 to −4.7 and −1 to 4.7.
        Host.Reset();
        var hero = Kit.Hero();
        var lever = Kit.Make<Lever>(null, null, false);
        var belt = Kit.Make<KonveerScript>(k =>
        {
            k.gameObject.AddComponent<Animator>();
            k.gameObject.AddComponent<SurfaceEffector2D>().speed = 4.7f;
        });
        var eff = belt.GetComponent<SurfaceEffector2D>();
        var col = belt.gameObject.AddComponent<BoxCollider2D>();
        var player = Kit.Body("Player");
        Host.Touch(col, player);
        Host.Frame();
        Assert.Equal(4.54f, hero.konveerSpeed, 4);
        Host.Part(col, player);
        Host.Frame();
        Assert.Equal(0f, hero.konveerSpeed);
        Assert.Equal(4.54f, hero.konveerSpeedGT, 4);

        belt.lever = lever;
        lever.leverParameter = 0.5f;
        Host.Frame();
        Assert.Equal(2.35f, eff.speed, 4);
        lever.isFixLever = true;
        lever.leverParameter = 1;
        Host.Frame();
        Assert.Equal(-4.7f, eff.speed, 4);
        lever.leverParameter = -1;
        Host.Frame();
        Assert.Equal(4.7f, eff.speed, 4);
    }

    /// <summary>
    /// The pult sees side for exactly one frame, then the button is released.
    /// </summary>
    static void Press(ControlPult pult, float side)
    {
        pult.buttonParaneter = side;
        Host.Frame();
        pult.buttonParaneter = 0;
    }

    [Fact]
    public void PultLiftStopsAtEachFloorAndTurnsBackToTheFloorItLeft()
    {
        // Floors 0, 4 and 8 at speed 3. Passing 4.02 on the way up, FixedUpdate snaps to 4 and
        // stops, without the upper limit since 8 lies above. Another up press moves on at 3, and a
        // down press reverses at −3. Arriving at 3.99 from above snaps back to 4, the floor it
        // left, and clears downPushed; a further down press continues at −3.
        Host.Reset();
        var pult = Kit.Make<ControlPult>();
        var lift = Kit.Make<LiftScript>(l =>
        {
            l.gameObject.AddComponent<Rigidbody2D>();
            l.controlPult = pult; l.arrFloors = new[] { 0f, 4f, 8f }; l.speedVertical = 3;
        });
        Press(pult, 1);
        lift.transform.position = new Vector3(0, 4.02f, 0);
        Host.Send(lift, "FixedUpdate");
        Assert.True(lift.transform.position.y == 4 && !pult.upPushed && !pult.isUpLimPosition);
        Press(pult, 1);
        Assert.Equal(new Vector2(0, 3), lift.rb.velocity);
        Press(pult, -1);
        Assert.Equal(new Vector2(0, -3), lift.rb.velocity);
        lift.transform.position = new Vector3(0, 3.99f, 0);
        Host.Send(lift, "FixedUpdate");
        Assert.True(lift.transform.position.y == 4 && !pult.downPushed);
        Press(pult, -1);
        Assert.Equal(new Vector2(0, -3), lift.rb.velocity);
    }

    // The pult door parks at its floor and at the top, and takes the next press from the top.
    [Fact]
    public void PultDoorParksAtEachFloorAndTurnsBackFromTheTop()
    {
        // With the same floors, each up press carries the door one floor; 4 units at 3 per second
        // take about 1.33 s, inside the 2 s run. The second press reaches 8 and the upper limit,
        // and a down press from there moves at −3.
        Host.Reset();
        var pult = Kit.Make<ControlPult>();
        var door = Kit.Make<IronDoorScript>(d =>
        {
            d.gameObject.AddComponent<Rigidbody2D>();
            d.controlPult = pult; d.arrFloors = new[] { 0f, 4f, 8f }; d.speedVertical = 3;
        });
        Press(pult, 1);
        Host.Run(2f);
        Assert.Equal(4f, door.transform.position.y);
        Press(pult, 1);
        Host.Run(2f);
        Assert.True(door.transform.position.y == 8 && pult.isUpLimPosition);
        Press(pult, -1);
        Assert.Equal(new Vector2(0, -3), door.rb.velocity);
    }

    [Fact]
    public void FreeLeverDoorStopsWhereItStandsWhenLetGo()
    {
        // A free lever at 0.5 moves the door at 1.5 per second, so after 0.5 s it is above 0.5.
        // When let go, the door stays where it is instead of returning.
        Host.Reset();
        var lever = Kit.Make<Lever>(null, null, false);
        var door = Kit.Make<IronDoorScript>(d =>
        {
            d.gameObject.AddComponent<Rigidbody2D>();
            d.lever = lever; d.speedVertical = 3;
        });
        lever.leverParameter = 0.5f;
        Host.Run(0.5f);
        lever.leverParameter = 0;
        Host.Frame();
        float y = door.transform.position.y;
        Host.Run(0.5f);
        Assert.True(y > 0.5f && door.transform.position.y == y);
    }
}
