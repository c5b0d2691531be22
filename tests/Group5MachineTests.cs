/*
 * Drives the factory machine scripts through small scenes and checks the animator flags, sounds,
 * colliders and hero state each machine sets. Every test starts with Host.Reset, builds its
 * objects with Kit, feeds contacts through Host.Touch and Host.Part, and moves time with
 * Host.Frame and Host.Run. The helpers CallLift, Moloch, Button and Press build the multi-object
 * setups that several tests share. CrowdReturnsAtTimeout runs one scenario against two controller
 * types by setting their public fields through reflection.
 */
using System;
using UnityEngine;
using Steamworks;
using Xunit;

// Group 5: lifts, magpie trigger, the worker puzzle, pistons, crowd and TVs, motor, jet, bus escape,
// ammo lift, decoration and the debug camera (5.2, 5.4, 5.14-5.22).
public class Group5MachineTests
{
    /// <summary>
    /// Builds a lift whose hero is a player with a Rigidbody2D, presses the call button with a body
    /// named hand, and calls LIFTGETFLOOR. It then puts the player inside with up held on the
    /// vertical axis for two frames. The axis is cleared before returning so later Run calls see no
    /// input, and the player collider is handed out so callers can flip its facing.
    /// </summary>
    static LiftZavod CallLift(bool right, out BoxCollider2D player)
    {
        var p = player = Kit.Body("Player");
        p.gameObject.AddComponent<Rigidbody2D>();
        var lift = Kit.Make<LiftZavod>(l => { l.hero = p.gameObject; l.rightlift = right; Kit.Trigger(l); });
        var button = Kit.Make<ZavodLiftButton>(b => { b.scrLift = lift; Kit.Trigger(b); });
        // The call button is pressed by a hand body, not by the player; every press in these tests
        // uses this form.
        Host.Touch(button.GetComponent<BoxCollider2D>(), Kit.Body("hand", 0, true));
        Host.Frame();
        // LIFTGETFLOOR is invoked directly, after the button frame and before the player steps in.
        lift.LIFTGETFLOOR();
        Host.Axis("Vertical", 1f);
        Host.Touch(lift.GetComponent<BoxCollider2D>(), p);
        Host.Frame(2);
        Host.Axis("Vertical", 0f);
        return lift;
    }

    // 5.2
    [Fact]
    public void LeftLiftTakesAPhotoAndRejectsTheHero()
    {
        Host.Reset();
        var lift = CallLift(false, out _);
        // Right after the call the lift's collider object is active.
        Assert.True(lift.lift_coll.activeSelf);
        // Three seconds later a left lift has taken its photo and rejected the hero: cam and wrong
        // are set, call is cleared, the collider object is off and the wrong sound was played.
        Host.Run(3f);
        Assert.True(lift.animMain.GetBool("cam"));
        Assert.True(lift.animMain.GetBool("wrong"));
        Assert.False(lift.animMain.GetBool("call"));
        Assert.False(lift.lift_coll.activeSelf);
        Assert.Contains(lift.sndWrong, lift.sorLift.OneShots);
    }

    [Fact]
    public void RightLiftRunsOnlyWhileTheHeroFacesRightThenGoesAway()
    {
        Host.Reset();
        var lift = CallLift(true, out BoxCollider2D player);
        // A negative x scale turns the player to face left, and the lift must not reach its photo
        // while the player faces that way, even after three seconds.
        player.transform.localScale = new Vector3(-1f, 1f, 1f);
        Host.Run(3f);
        Assert.False(lift.animMain.GetBool("cam"));
        // Facing right again lets the lift carry on, and within 2.6 more seconds it sets both cam
        // and away.
        player.transform.localScale = Vector3.one;
        Host.Run(2.6f);
        Assert.True(lift.animMain.GetBool("cam"));
        Assert.True(lift.animMain.GetBool("away"));
        // OUTOFLIFTUP is called directly and must show the broken hole, hide the broken arrow and
        // start the broken-lift particles.
        lift.OUTOFLIFTUP();
        Assert.True(lift.brokenhole.activeSelf);
        Assert.False(lift.arrowbroken.activeSelf);
        Assert.True(lift.psBrokenLift.isPlaying);
    }

    [Fact]
    public void UncalledLiftSendsItsNpcWithinTheRandomDelay()
    {
        Host.Reset();
        // A lift that is never called needs only a hero object, and the test requires npcgo to be
        // set by 14.6 seconds, so the random delay has to stay below that.
        var lift = Kit.Make<LiftZavod>(l => l.hero = new GameObject());
        Host.Run(14.6f);
        Assert.True(lift.animMain.GetBool("npcgo"));
    }

    // 5.4
    [Fact]
    public void MagpieTriggerFiresOnceAndOnlyWhenActive()
    {
        Host.Reset();
        var t = Kit.Make<MagpieTrigger>(m => { m.triggername = "fly"; Kit.Trigger(m); });
        var player = Kit.Body("Player");
        // While active is false, a player touch must not set the fly trigger.
        Host.Touch(t.GetComponent<BoxCollider2D>(), player); Host.Frame();
        Assert.False(t.anim.GetBool("fly"));
        t.active = true;
        // Each pass leaves and re-enters. Only the first entry after activation may set fly, and
        // ResetTrigger clears the flag so that a second firing would show up on the next pass.
        for (int i = 0; i < 2; i++)
        {
            Host.Part(t.GetComponent<BoxCollider2D>(), player); Host.Frame();
            Host.Touch(t.GetComponent<BoxCollider2D>(), player); Host.Frame();
            Assert.Equal(i == 0, t.anim.GetBool("fly"));
            t.anim.ResetTrigger("fly");
        }
    }

    // The worker hall: three workers, the first one working.
    static MolohMain Moloch()
    {
        // The hero, the Steam manager, the tram and the wire are made before the hall; the solve
        // test later reads ZavodTramDED.init.
        Kit.Hero();
        Kit.Make<SteamManager>();
        Kit.Make<ZavodTramDED>();
        Kit.Make<ZavorTramWire>();
        var workers = new[] { Kit.Make<MolohWorker>(), Kit.Make<MolohWorker>(), Kit.Make<MolohWorker>() };
        return Kit.Make<MolohMain>(m =>
        {
            m.scrWorkers = workers;
            // Only worker 0 works at the start, so the start pattern is true, false, false.
            m.start_work_or_not = new[] { true, false, false };
            m.tmrval = 1f;
            m.pss = new[] { new GameObject().AddComponent<ParticleSystem>() };
            m.scrLightning = Kit.Make<MolochLightning>();
            m.scrAchives = Kit.Make<SteamAchives>(a => a.achive_name = "MOLOCH");
        });
    }

    /// <summary>
    /// Builds a MolohButton wired to the hall. sets holds one flag per worker, in the same order as
    /// the workers, and each flag flips that worker's state. reset marks a button that restores the
    /// start pattern. The worker animators are taken from the hall's workers in order.
    /// </summary>
    static BoxCollider2D Button(MolohMain m, bool reset, params bool[] sets) =>
        Kit.Make<MolohButton>(b =>
        {
            b.scrPuzMain = m; b.reset = reset; b.sets = sets; b.snds = new[] { new AudioClip() };
            b.animWorkers = Array.ConvertAll(m.scrWorkers, w => w.anim);
            Kit.Trigger(b);
        }).GetComponent<BoxCollider2D>();

    /// <summary>
    /// A press is a touch by a hand body followed by one frame. A player touch alone only lights
    /// workers, as the wrong-press test shows.
    /// </summary>
    static void Press(BoxCollider2D button)
    {
        var hand = Kit.Body("hand", 0, true);
        Host.Touch(button, hand); Host.Frame();
    }

    // 5.14
    [Fact]
    public void ButtonThatStartsTheIdleWorkersSolvesThePuzzle()
    {
        Host.Reset();
        var m = Moloch();
        // The pattern false, true, true flips workers 1 and 2, which turns the start pattern true,
        // false, false into all three working and solves the hall.
        Press(Button(m, false, false, true, true));
        Assert.True(m.solved);
        Assert.True(m.scrLightning.on);
        Assert.Equal(1, ZavodTramDED.init.state);
        Assert.True(m.anim.GetBool("molochon"));
        Assert.Contains("MOLOCH", SteamUserStats.Achievements);
        // The particles are still off at the moment of solving and must be playing 2.1 seconds
        // later.
        Assert.False(m.pss[0].isPlaying);
        Host.Run(2.1f);
        Assert.True(m.pss[0].isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WrongPressesResetAndNearnessLightTheWorkers()
    {
        Host.Reset();
        var m = Moloch();
        var wrong = Button(m, false, true, true, false);
        // When the player stands at the button, worker 1, which is flagged in its pattern, lights
        // up and worker 2, which is not flagged, stays dark.
        Host.Touch(wrong, Kit.Body("Player")); Host.Frame();
        Assert.True(m.scrWorkers[1].anim.GetBool("lights"));
        Assert.False(m.scrWorkers[2].anim.GetBool("lights"));
        Press(wrong);
        Assert.False(m.solved);
        // The pattern true, true, false flips workers 0 and 1: true, false, false becomes false,
        // true, false, which is not solved.
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(m.scrWorkers, w => w.wrk));
        // A reset button with no pattern puts the workers back to the start pattern and keeps the
        // lightning off.
        Press(Button(m, true));
        Assert.Equal(new[] { true, false, false }, Array.ConvertAll(m.scrWorkers, w => w.wrk));
        Assert.False(m.scrLightning.on);
    }

    // 5.15
    [Fact]
    public void PistonsDropInTurnAndTheMainMakesThemSolid()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        var pistons = new MolochPorshen[3];
        for (int i = 0; i < 3; i++)
            pistons[i] = Kit.Make<MolochPorshen>(p =>
            {
                p.gameObject.AddComponent<BoxCollider2D>();
                p.gameObject.AddComponent<AudioSource>();
                p.sndFall = new[] { new AudioClip() };
                p.transform.position = new Vector3(3f * i, 0f, 0f);
            });
        // The main's own collider starts disabled. With a delay of 0.5 the third piston must not
        // have dropped by 1.45 seconds but must have dropped by 1.55 seconds, which fits drops at
        // 0.5, 1.0 and 1.5 seconds.
        var main = Kit.Make<MolochPorshenMain>(m => { m.scrMolPor = pistons; m.delay = 0.5f; m.col.enabled = false; Kit.Trigger(m); });
        Host.Run(1.45f);
        Assert.False(pistons[2].anim.GetBool("go"));
        Host.Run(0.1f);
        Assert.All(pistons, p => Assert.True(p.anim.GetBool("go")));
        var foot = Kit.Body("Player", 10);
        foot.transform.position = pistons[1].transform.position;
        // A player touching a dropped piston turns its collider into a trigger, disables boxcol
        // and plays exactly one push-pull sound on the hero.
        Host.Touch(pistons[1].GetComponent<BoxCollider2D>(), foot); Host.Frame();
        Assert.True(pistons[1].GetComponent<BoxCollider2D>().isTrigger);
        Assert.False(pistons[1].boxcol.enabled);
        Assert.Single(h.sorPushPull.OneShots);
        // Touching the main's trigger enables col and makes every piston solid again.
        Host.Touch(main.GetComponent<BoxCollider2D>(), foot); Host.Frame();
        Assert.True(main.col.enabled);
        Assert.All(pistons, p => Assert.False(p.GetComponent<BoxCollider2D>().isTrigger));
    }

    // 5.16: both controllers, pulled by the hero and released at the timeout.
    static void CrowdReturnsAtTimeout<T>(Func<T, Animator> timer) where T : MonoBehaviour
    {
        Host.Reset();
        Kit.Hero();
        // The NPC is already set to walk to a target at speed 2 and has its own body, so its
        // movement can be measured once the crowd is released.
        var npc = Kit.Make<NPC_A>(n => { n.walkingToTarget = true; n.speed = 2f; n.rb = n.gameObject.AddComponent<Rigidbody2D>(); });
        var tv = new GameObject("tv");
        var c = Kit.Make<T>(x =>
        {
            var lever = x.gameObject.AddComponent<Lever>();
            Kit.Fill(lever);
            // A fixed lever with parameter 1 is the resting position that the timeout must
            // restore.
            lever.isFixLever = true;
            lever.leverParameter = 1;
            // The fields are found by name, so both controller types must expose public fields
            // named npcControlled, tvArr and startTimerVar.
            typeof(T).GetField("npcControlled").SetValue(x, new[] { npc });
            typeof(T).GetField("tvArr").SetValue(x, new[] { tv });
            typeof(T).GetField("startTimerVar").SetValue(x, 3f);
        });
        var l = c.GetComponent<Lever>();
        Host.Frame();
        // Moving the lever to -1 pulls the crowd: the TV goes dark and the timer animator gets go.
        l.SetLeverParameter(-1);
        Host.Frame();
        Assert.False(tv.activeSelf);
        Assert.True(timer(c).GetBool("go"));
        // After the 3-second startTimerVar has passed, the lever is back at 1, the TV is on and
        // the timer has stop. The NPC must then move right during the next two seconds.
        Host.Run(3.1f);
        Assert.Equal(1f, l.leverParameter);
        Assert.True(tv.activeSelf);
        Assert.True(timer(c).GetBool("stop"));
        float x0 = npc.transform.position.x;
        Host.Run(2f);
        Assert.True(npc.transform.position.x > x0);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CrowdAndTvsReturnWhenTheLeverTimesOut() => CrowdReturnsAtTimeout<MobAndTVController>(c => c.animTimer);

    /// <summary>
    /// The same scenario on the second controller type, which has its own animTimer.
    /// </summary>
    [Fact]
    public void CrowdAndTvsReturnWhenTheLeverTimesOutVariant() => CrowdReturnsAtTimeout<MobAndTVController1>(c => c.animTimer);

    // 5.17
    [Fact]
    public void MotorTakesTheHeldItemAndGivesItBack()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        var item = Kit.Make<InterObj>(i => { i.numKey = 4; i.scrHero = h; });
        var tubes = Kit.Make<PuzzleTubeMain>();
        var roll = Kit.Make<RollTybeMechanism>();
        var motor = Kit.Make<MotorTubePuzzle>(m =>
        {
            m.scrHero = h; m.scrInterObj = item; m.scrRoll = roll; m.scrPuzTubeMain = tubes;
            m.tubes = new[] { new GameObject("tube").transform };
            Kit.Trigger(m);
        });
        // The hero holds key 4, matching the item's numKey.
        h.keys[4] = true;
        // The first press hands the item to the motor. Key 4 is cleared, the motor's circle
        // transform becomes the tube puzzle's circ, and circleCol is turned on.
        Press(motor.GetComponent<BoxCollider2D>());
        Assert.True(motor.works);
        Assert.False(h.keys[4]);
        Assert.Same(motor.circle.transform, tubes.circ);
        Assert.True(motor.circleCol.activeSelf);
        // The second press gives the item back. Key 4 returns, and tube 0 is reparented under
        // mainBox.
        Press(motor.GetComponent<BoxCollider2D>());
        Assert.False(motor.works);
        Assert.True(h.keys[4]);
        Assert.Same(motor.mainBox.transform, motor.tubes[0].parent);
    }

    // 5.18
    [Fact]
    public void JetMechanismStartsAfterTheKeyStays2_5Seconds()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        var mech = Kit.Make<MechanismTemp>(m => { m.scrHero = h; m.jet.SetActive(false); Kit.Trigger(m); });
        var key = Kit.Body("key", 0, true);
        // Contact time has to add up across the break. 1.5 seconds plus 0.9 seconds is 2.4, below
        // 2.5, so nothing starts. 1.5 plus 1.1 is 2.6, so the jet starts, and it must not restart
        // from zero on re-entry.
        Host.Touch(mech.GetComponent<BoxCollider2D>(), key);
        Host.Run(1.5f);
        Host.Part(mech.GetComponent<BoxCollider2D>(), key);
        Host.Run(1f);
        Host.Touch(mech.GetComponent<BoxCollider2D>(), key);
        Host.Run(0.9f);
        Assert.False(mech.on);
        Assert.False(h.jet);
        Host.Run(0.2f);
        // Starting turns on the mechanism, the hero's jet flag, the jet object, the on flag and
        // the smoke.
        Assert.True(mech.on && h.jet && mech.jet.activeSelf);
        Assert.True(mech.anim.GetBool("on"));
        Assert.True(mech.psSmoke.isPlaying);
    }

    // 5.19
    [Fact]
    public void BusEscapeStartsOncePerEnable()
    {
        Host.Reset();
        Kit.Make<SteamManager>();
        var m = Kit.Make<MazayAnim>(x =>
        {
            x.npc1 = Kit.Make<NPC_A>(); x.npc2 = Kit.Make<NPC_A>(); x.npc3 = Kit.Make<NPC_A>();
            x.scrAchives = Kit.Make<SteamAchives>(a => a.achive_name = "BUS");
            Kit.Trigger(x);
        });
        var player = Kit.Body("Player");
        // The first player entry starts go, sets all three NPCs walking and unlocks the BUS
        // achievement.
        Host.Touch(m.GetComponent<BoxCollider2D>(), player); Host.Frame();
        Assert.True(m.anim.GetBool("go"));
        Assert.True(m.npc1.walking && m.npc2.walking && m.npc3.walking);
        Assert.Contains("BUS", SteamUserStats.Achievements);
        // The achievement is cleared so that a second unlock would be visible.
        SteamUserStats.ClearAchievement("BUS");
        // Leaving and re-entering without a disable and enable must not unlock it again.
        Host.Part(m.GetComponent<BoxCollider2D>(), player); Host.Frame();
        Host.Touch(m.GetComponent<BoxCollider2D>(), player); Host.Frame();
        Assert.DoesNotContain("BUS", SteamUserStats.Achievements);
        // BusEscape, called directly, disables the main animator and sets go on the bus animator.
        m.BusEscape();
        Assert.False(m.anim.enabled);
        Assert.True(m.animbus.GetBool("go"));
    }

    // 5.20
    [Fact]
    public void AmmoLiftHidesItsAmmoGoingDown()
    {
        Host.Reset();
        var lift = Kit.Make<MineAmmoUp>(a => { a.speed = 0.05f; a.upPos.position = new Vector3(0f, 2f, 0f); });
        // Frames until the lift reaches y 2, the height of upPos, with a cap of 100 frames. At the
        // top the ammo is hidden and the pitch is 1.2.
        for (int i = 0; i < 100 && lift.transform.position.y < 2f; i++) Host.Frame();
        Assert.False(lift.ammo.activeSelf);
        Assert.Equal(1.2f, lift.sor.pitch);
        float top = lift.transform.position.y;
        Host.Frame();
        // The first step down is a fixed 0.0875, checked to four decimals.
        Assert.Equal(top - 0.0875f, lift.transform.position.y, 4);
        // Back at the bottom the ammo shows again and the pitch is 0.8.
        for (int i = 0; i < 100 && lift.transform.position.y > 0f; i++) Host.Frame();
        Assert.True(lift.ammo.activeSelf);
        Assert.Equal(0.8f, lift.sor.pitch);
    }

    // 5.21
    [Fact]
    public void LightBlinkingSwapsSpritesAfterItsTimer()
    {
        Host.Reset();
        // Setting minT and maxT both to 1 makes the timer exactly one second. At 0.9 seconds the
        // sprite is unchanged, and at 1.1 seconds it has swapped, with the particles and the sound
        // started.
        var light = Kit.Make<LightBlinking>(l => { l.minT = l.maxT = 1f; l.spr1 = new Sprite(); l.spr2 = new Sprite(); });
        Host.Frame();
        Assert.Same(light.spr1, light.ren.sprite);
        Host.Run(0.9f);
        Assert.Same(light.spr1, light.ren.sprite);
        Host.Run(0.2f);
        Assert.Same(light.spr2, light.ren.sprite);
        Assert.True(light.ps.isPlaying && light.sor.isPlaying);
    }

    // 5.22
    [Fact]
    public void LeftArrowOrbitsTheCameraAroundTheTarget()
    {
        Host.Reset();
        // The camera sits 10 units from a target at the origin, and speed is 90. After holding
        // left for one second the distance is still 10 and |x| is above 9, which fits a quarter
        // turn that puts the camera near x = ±10.
        var mc = Kit.Make<MoveCamera>(m => { m.speed = 90f; m.camera.transform.position = new Vector3(0f, 0f, -10f); m.target.transform.position = Vector3.zero; });
        Host.Frame();
        Host.Hold(KeyCode.LeftArrow);
        Host.Run(1f);
        Vector3 p = mc.camera.transform.position;
        Assert.Equal(10f, p.magnitude, 3);
        Assert.True(Mathf.Abs(p.x) > 9f);
    }
}
