/*
 * Covers platforms, props, NPCs, decorations and the factory panel puzzle. Each test builds
 * objects with Kit, drives them through direct calls, collider contacts or frames, and asserts on
 * body, animator, audio and activity state. Many cases check what a script restores when its
 * GameObject is disabled and enabled again, so toggling SetActive is the usual way these tests
 * reset an object. Group6SceneTests holds the cases that need the hero or several cooperating
 * scripts, and Panel there builds a PultZavodPuzzle with seven battery slots.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Group6Tests
{
    // 6.2
    [Fact]
    public void CartSpeedFromBatteriesAndOneGoPerTrip()
    {
        Host.Reset();
        var m = Kit.Make<MoverZavod>(c => { c.sprenBats = Kit.Many<SpriteRenderer>(3); c.sprenLights = Kit.Many<SpriteRenderer>(3); });
        m.sprenBats[0].enabled = true;
        // One enabled battery out of three gives a pitch of 1.5, sets motoron and lights the green
        // indicator.
        m.SetBettery();
        Assert.Equal(1.5f, m.sor.pitch);
        Assert.True(m.anim.GetBool("motoron"));
        Assert.True(m.indikatorGreen.enabled);
        // StartMove sets go and disables leftcol.
        m.StartMove();
        Assert.True(m.anim.GetBool("go"));
        Assert.False(m.leftcol.enabled);
        m.anim.ResetTrigger("go");
        // With the trigger cleared, a second StartMove sets nothing, so there is one go per trip.
        m.StartMove();
        Assert.False(m.anim.GetBool("go"));
        // After a disable and enable the motor sound is stopped, and StartMove still sets nothing.
        m.gameObject.SetActive(false);
        m.gameObject.SetActive(true);
        Assert.False(m.sor.isPlaying);
        m.StartMove();
        Assert.False(m.anim.GetBool("go"));
    }

    // 6.3
    [Fact]
    public void PlatformRisesToUpperLimitTurnsAndThudsAtBottom()
    {
        Host.Reset();
        var p = Kit.Make<MovingPlatform>(c =>
        {
            c.gameObject.AddComponent<Rigidbody2D>();
            c.upLim.position = new Vector3(0, 2, 0);
            // The upper limit is at y 2 and both speeds are 5, with no slowing.
            c.speedToUp = c.speedToDown = 5;
            c.isSlowing = false;
        });
        var stop = p.gameObject.AddComponent<PlatformStopSoundsScript>();
        stop.sor = new GameObject("thud").AddComponent<AudioSource>();
        // Runs until the platform turns down. Two units at speed 5 take 0.4 seconds, so Time.time
        // must fall between 0.38 and 0.46.
        for (int i = 0; i < 30 && !p.GetMoveToDown(); i++) Host.Frame();
        Assert.InRange(Time.time, 0.38f, 0.46f);
        Assert.Equal(2f, p.transform.position.y, 3);
        // At the top turn the velocity is zero and no thud has played.
        Assert.Equal(Vector2.zero, p.rb.velocity);
        Assert.False(stop.sor.isPlaying);
        // Back at y 0 the thud sound plays.
        for (int i = 0; i < 30 && !p.GetMoveToUp(); i++) Host.Frame();
        Assert.Equal(0f, p.transform.position.y, 3);
        Assert.True(stop.sor.isPlaying);
        // After re-enabling with a start pause of 0.4 seconds, 0.3 seconds pass with no movement.
        p.startPauseTime = 0.4f;
        p.gameObject.SetActive(false);
        p.gameObject.SetActive(true);
        Host.Frame();
        float y = p.transform.position.y;
        Host.Run(0.3f);
        Assert.Equal(y, p.transform.position.y);
    }

    // 6.6
    [Fact]
    public void DropThroughPlatformOpensOnDownAndClosesAfterHalfSecond()
    {
        Host.Reset();
        var e = Kit.Make<PlatformEffectorScript>(c =>
        {
            c.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            c.isPlatformNotAngLadder = true;
        });
        var player = Kit.Body("Player");
        Host.Touch(e.GetComponent<BoxCollider2D>(), player);
        // Holding down for two frames while the player touches the platform disables boxcol. After
        // release and 0.6 seconds it is enabled again.
        Host.Axis("Vertical", -1f);
        Host.Frame(2);
        Assert.False(e.boxcol.enabled);
        Host.Axis("Vertical", 0f);
        Host.Run(0.6f);
        Assert.True(e.boxcol.enabled);
    }

    /// <summary>
    /// The prop sits at (3, 1) with a force of +5000 on x, and the player stands to its right at
    /// (4, 1).
    /// </summary>
    static (ObjectToFall prop, BoxCollider2D player) Prop()
    {
        var prop = Kit.Make<ObjectToFall>(c =>
        {
            c.gameObject.AddComponent<Rigidbody2D>();
            c.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            c.transform.position = new Vector3(3, 1, 0);
            c.force = new Vector2(5000, 0);
        });
        var player = Kit.Body("Player");
        player.transform.position = new Vector3(4, 1, 0);
        return (prop, player);
    }

    // 6.10
    [Fact]
    public void PropFallsOnTouchAndIsRestoredOnEnable()
    {
        Host.Reset();
        var (prop, player) = Prop();
        Host.Touch(prop.GetComponent<BoxCollider2D>(), player);
        Host.Frame();
        // A touch makes the body dynamic and sets getted.
        Assert.Equal(RigidbodyType2D.Dynamic, prop.rb.bodyType);
        Assert.True(prop.getted);
        Host.Frame(5);
        prop.gameObject.SetActive(false);
        prop.gameObject.SetActive(true);
        // Re-enabling puts the prop back at its start position, kinematic, with getted cleared.
        Assert.Equal(new Vector3(3, 1, 0), prop.transform.position);
        Assert.Equal(RigidbodyType2D.Kinematic, prop.rb.bodyType);
        Assert.False(prop.getted);
    }

    // Gap: the side flip stayed in force, so the second hit from the same side threw it back.
    [Fact]
    public void PropHitFromSameSideAfterResetFallsSameWay()
    {
        Host.Reset();
        var (prop, player) = Prop();
        var col = prop.GetComponent<BoxCollider2D>();
        Host.Touch(col, player);
        Host.Frame();
        float first = prop.rb.velocity.x;
        // A player on the right gives a negative x velocity even though the force is positive, so
        // the push direction depends on the player's side.
        Assert.True(first < 0);
        Host.Part(col, player);
        Host.Frame();
        prop.gameObject.SetActive(false);
        prop.gameObject.SetActive(true);
        Host.Touch(col, player);
        Host.Frame();
        // After the reset, the same side must give the same velocity as the first hit.
        Assert.Equal(first, prop.rb.velocity.x, 3);
    }

    // 6.13
    [Fact]
    public void PostmanBoardsCopterAndIsPutBackOnEnable()
    {
        Host.Reset();
        var home = new GameObject("street").transform;
        var h = Kit.Make<PostHelicopter>(c => { c.postman.transform.SetParent(home); c.postman.transform.position = new Vector3(2, 1, 0); });
        // Boarding parents the postman to copterparent and hides his shadow.
        h.GetPostmanToCopter();
        Assert.Same(h.copterparent, h.postman.transform.parent);
        Assert.False(h.shadowpostman.activeSelf);
        h.copterparent.position = new Vector3(30, 10, 0);
        // Re-enabling moves him back under his starting parent and position, even though the
        // copter has moved, and shows the shadow again.
        h.gameObject.SetActive(false);
        h.gameObject.SetActive(true);
        Assert.Same(home, h.postman.transform.parent);
        Assert.Equal(new Vector3(2, 1, 0), h.postman.transform.position);
        Assert.True(h.shadowpostman.activeSelf);
    }

    // 6.14
    [Fact]
    public void PackReactivatesListedObjectsOnEnable()
    {
        Host.Reset();
        var child = new GameObject("crate");
        var pack = Kit.Make<Pack>(c => c.objects = new[] { child });
        child.SetActive(false);
        pack.gameObject.SetActive(false);
        // Re-enabling the pack reactivates each listed object.
        pack.gameObject.SetActive(true);
        Assert.True(child.activeSelf);
    }

    // 6.15
    [Fact]
    public void BandPlaysANoteAndWaitsWithinTheRhythmGap()
    {
        Host.Reset();
        var clip = new AudioClip();
        var b = Kit.Make<MusicBand>(c =>
        {
            c.gameObject.AddComponent<AudioSource>();
            // blink is null and there is one clip with a gap of 0.5 to 1 second. The first frame
            // plays the clip once and leaves tmr inside that gap.
            c.blink = null;
            c.snd = new[] { clip };
            c.min = new[] { 0.5f };
            c.max = new[] { 1f };
        });
        Host.Frame();
        Assert.Equal(new[] { clip }, b.GetComponent<AudioSource>().OneShots);
        Assert.InRange(b.tmr, 0.5f, 1f);
    }

    // 6.16
    [Fact]
    public void BeltObjectNearEndJumpsBackToStart()
    {
        Host.Reset();
        var o = new GameObject("box").transform;
        var belt = Kit.Make<Moving_A_to_B_and_Restart>(c =>
        {
            c.objs = new[] { o };
            c.speed = 1;
            c.strtPos.position = new Vector3(-5, 0, 0);
            c.endPos.position = new Vector3(5, 0, 0);
        });
        // At 4.98, near the end at 5, the box jumps to the start at -5 in one frame, then advances
        // 0.02 on the next frame.
        o.position = new Vector3(4.98f, 0, 0);
        Host.Frame();
        Assert.Equal(new Vector3(-5, 0, 0), o.position);
        Host.Frame();
        Assert.Equal(-4.98f, o.position.x, 3);
    }
}

public class Group6SceneTests
{
    static PultZavodPuzzle Panel(bool finalblock)
    {
        return Kit.Make<PultZavodPuzzle>(c =>
        {
            c.finalblock = finalblock;
            c.sprenBats = Kit.Many<SpriteRenderer>(7);
            c.sprenLights = Kit.Many<SpriteRenderer>(7);
            // All seven slot weights start at zero, and there are no achievements.
            c.batWeit = new int[7];
            c.scrAchives = null;
            c.col = c.gameObject.AddComponent<BoxCollider2D>();
            c.col.isTrigger = true;
            c.scrPuzAdds = Kit.Make<PuzAddsMain>(p => p.sprenLamps = Kit.Many<SpriteRenderer>(1));
            c.scrLightnng = Kit.Make<MolochLightning>();
        });
    }

    // 6.1
    [Fact]
    public void LastBatteryDroppedSolvesFinalBlockOnce()
    {
        Host.Reset();
        Kit.Hero();
        var p = Panel(true);
        Host.Frame();
        // Three batteries are already in. Carried weight 1 matches slot 3's weight, and the light
        // is on slot 3.
        for (int i = 0; i < 3; i++) p.sprenBats[i].enabled = true;
        p.taken = true;
        p.curBatWeit = 1;
        p.batWeit[3] = 1;
        p.curPosLight = 3;
        // ManStarting and then ManEnd drop the battery and set takegive, and AnimFunc completes
        // the drop.
        p.ManStarting();
        p.ManEnd();
        Assert.True(p.animBlock.GetBool("takegive"));
        p.AnimFunc();
        Assert.True(p.sprenBats[3].enabled);
        // The final block is solved: the adds puzzle's state is 1, the battery fill is full and
        // the lightning is on.
        Assert.True(p.solved);
        Assert.Equal(1, p.scrPuzAdds.state);
        Assert.Equal(1f, p.imgBattery.fillAmount);
        Assert.True(p.scrLightnng.on);
        p.VisualBats();
        // Calling VisualBats again still leaves exactly one solve sound, so solving happens once.
        Assert.Single(p.sorBlock.OneShots, p.sndSolve);
        Assert.Empty(Host.Errors);
    }

    // Gap: leaving the panel cleared controlPult and left zavodPult set.
    [Fact]
    public void LeavingThePanelReleasesTheHeroFromIt()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        var p = Panel(false);
        Host.Frame();
        Host.Touch(p.col, h.colStand);
        Host.Frame();
        // Entering the panel with colStand makes it the hero's zavodPult, and leaving clears it
        // and onPult.
        Assert.Same(p, h.zavodPult);
        Host.Part(p.col, h.colStand);
        Host.Frame();
        Assert.Null(h.zavodPult);
        Assert.False(h.onPult);
    }

    // 6.4
    [Fact]
    public void ButtonSwitchesPlatformOnAndOff()
    {
        Host.Reset();
        var button = Kit.Make<SimpleButtonScript>();
        var p = Kit.Make<MovingPlatform>(c =>
        {
            c.gameObject.AddComponent<Rigidbody2D>();
            c.upLim.position = new Vector3(0, 100, 0);
            var ctl = c.gameObject.AddComponent<PlatformButtonControllerScript>();
            ctl.turnOffOn = true;
            ctl.button = button;
        });
        Host.Frame();
        // With turnOffOn the platform is stopped until the button is pushed, and it stops again on
        // release.
        Assert.False(p.enableMoving);
        button.isPushed = true;
        Host.Frame();
        Assert.True(p.enableMoving);
        button.isPushed = false;
        Host.Frame();
        Assert.False(p.enableMoving);
        float y = p.transform.position.y;
        // While it is switched off, ten frames do not move it.
        Host.Frame(10);
        Assert.Equal(y, p.transform.position.y);
    }

    // Held button: a press releases the hold at the lower limit, the release sends it back.
    [Fact]
    public void HeldButtonReleasesLowerHoldThenReversesOnRelease()
    {
        Host.Reset();
        var button = Kit.Make<SimpleButtonScript>();
        var p = Kit.Make<MovingPlatform>(c =>
        {
            c.gameObject.AddComponent<Rigidbody2D>();
            c.upLim.position = new Vector3(0, 100, 0);
            c.downLim.position = new Vector3(0, -100, 0);
            c.enableControlLimPause = true;
            c.downOrLeftLimPause = true;
            var ctl = c.gameObject.AddComponent<PlatformControllerScript>();
            ctl.buttonController = ctl.pushUpMove = true;
            ctl.button = button;
        });
        Host.Frame();
        button.isPushed = true;
        Host.Frame();
        // A press clears the hold at the lower limit and sends the platform up. Releasing the
        // button reverses it down.
        Assert.False(p.downOrLeftLimPause);
        Assert.True(p.GetMoveToUp());
        button.isPushed = false;
        Host.Frame();
        Assert.True(p.GetMoveToDown());
    }

    // 6.5
    [Fact]
    public void PlatformQueueReleasesOnePlatformEveryTwoSecondsWhileHeroLives()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        // The platforms are made inactive. Hold sets both limit pauses on all of them before each
        // interval.
        var ps = Enumerable.Range(0, 3).Select(i => Kit.Make<MovingPlatform>(active: false)).ToArray();
        void Hold() { foreach (var x in ps) x.upOrRightLimPause = x.downOrLeftLimPause = true; }
        Kit.Make<PlatformQueueController>(c => c.platformArr = ps);
        Hold();
        Host.Run(2.05f);
        // After 2.05 seconds platform 0's lower pause is released, and platforms 1 and 2 have
        // their upper pauses cleared.
        Assert.Equal(new[] { false, true, true }, ps.Select(x => x.downOrLeftLimPause));
        Assert.Equal(new[] { true, false, false }, ps.Select(x => x.upOrRightLimPause));
        Hold();
        Host.Run(2f);
        // Two seconds later the next platform, 1, loses its lower pause.
        Assert.Equal(new[] { true, false, true }, ps.Select(x => x.downOrLeftLimPause));
        Hold();
        // After the hero dies, three more seconds leave every hold in place.
        h.isDeath = true;
        Host.Run(3f);
        Assert.All(ps, x => Assert.True(x.downOrLeftLimPause && x.upOrRightLimPause));
    }

    // 6.7
    [Fact]
    public void NpcWalksToItsTargetAndStops()
    {
        Host.Reset();
        var n = Kit.Make<NPC_A>(c =>
        {
            c.rb = c.gameObject.AddComponent<Rigidbody2D>();
            c.walkingToTarget = true;
            c.speed = 2;
        });
        n.SetTargetPostion(new Vector2(5, 0));
        n.StartMoveToTarget();
        // Waits up to 115 frames for rightward motion toward x 5 at speed 2. Three seconds later
        // the NPC has stopped at x 5, to one decimal.
        for (int i = 0; i < 115 && n.rb.velocity.x <= 0; i++) Host.Frame();
        Assert.True(n.rb.velocity.x > 0);
        Host.Run(3f);
        Assert.Equal(0f, n.rb.velocity.x);
        Assert.Equal(5f, n.transform.position.x, 1);
    }

    // 6.8
    [Fact]
    public void BossGlidesToEndAndFallsSilentAfterPlayerLeavesRight()
    {
        Host.Reset();
        var b = Kit.Make<Nachalnice>(c =>
        {
            c.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            c.damping = 0.2f;
            c.endpos.position = new Vector3(10, 0, 0);
        });
        var col = b.GetComponent<BoxCollider2D>();
        var player = Kit.Body("Player");
        player.transform.position = new Vector3(-1, 0, 0);
        // A player entering from the left starts sor.
        Host.Touch(col, player);
        Host.Frame();
        Assert.True(b.sor.isPlaying);
        player.transform.position = new Vector3(1, 0, 0);
        // The player leaves on the right, which sends the boss gliding toward the end at x 10 with
        // damping 0.2. Once within 0.5 of it, one more frame leaves both sounds stopped.
        Host.Part(col, player);
        Host.Frame();
        for (int i = 0; i < 500 && Vector2.Distance(b.nach.position, b.endpos.position) > 0.5f; i++) Host.Frame();
        Host.Frame();
        Assert.False(b.sor.isPlaying);
        Assert.False(b.sor2.isPlaying);
    }

    // 6.9
    [Fact]
    public void CameoSlidesInLeftThenDownOut()
    {
        Host.Reset();
        var m = Kit.Make<NPCMaskController>(c =>
        {
            c.rightComeIn = c.downGetOut = true;
            c.npc_g_ob.transform.position = new Vector3(3, 0, 0);
            c.getInTrigger = Kit.Make<TriggerSript>();
            c.getOutTrigger = Kit.Make<TriggerSript>();
        });
        m.getInTrigger.triggerEnter = true;
        m.getOutTrigger.triggerEnter = true;
        // With both triggers entered, the cameo moves from x 3 to 1.9 or less within 23 frames,
        // then down to y -2 or less within 42 more.
        Host.Frame(23);
        Assert.True(m.npc_g_ob.transform.position.x <= 1.9f);
        Host.Frame(42);
        Assert.True(m.npc_g_ob.transform.position.y <= -2f);
    }

    // 6.11
    [Fact]
    public void HintZoneOpensItsHintOncePerEnable()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        var ui = Kit.Make<MainScriptUI>(active: false);
        var z = Kit.Make<OpenHint>(c =>
        {
            c.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            c.scrMain = ui;
            c.numofhint = 4;
            c.objToAct.SetActive(false);
        });
        // Two passes through the zone set hint 4 only once: one sound, and objToAct is active.
        Kit.Pass(z.GetComponent<Collider2D>(), h.colStand);
        Kit.Pass(z.GetComponent<Collider2D>(), h.colStand);
        Assert.Equal(4, Hero.instHint.numOfHint);
        Assert.Single(ui.sor.OneShots);
        Assert.True(z.objToAct.activeSelf);
    }

    // 6.12
    [Fact]
    public void NetTakesTheKeyOnce()
    {
        Host.Reset();
        Hero h = Kit.Hero(x => x.keys[3] = true);
        var n = Kit.Make<Pinsnet>(c =>
        {
            c.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            c.numKey = 3;
        });
        // The net takes key 3 from the hero. The mask moves from the hero to the net, and go is
        // set.
        Host.Touch(n.GetComponent<Collider2D>(), h.colStand);
        Host.Frame();
        Assert.True(n.maskonnet.activeSelf);
        Assert.False(n.maskonHero.activeSelf);
        Assert.False(h.keys[3]);
        Assert.True(n.anim.GetBool("go"));
    }
}
