/*
 * Drive the hero through its input, physics contacts and frame steps, then check its velocity,
 * state flags, colliders and effects against its own tuning fields. Standing builds a floor and a
 * hero and waits two frames so the hero is grounded before any input; Press holds a button for one
 * frame. Most tests end by checking that Host.Errors is empty, so nothing may fail along the way.
 */
using UnityEngine;
using Xunit;

public class Group3HeroTests
{
    /// <summary>
    /// Two frames let the hero settle onto the floor and become grounded.
    /// </summary>
    static Hero Standing() { Kit.Floor(); Hero h = Kit.Hero(); Host.Frame(2); return h; }
    static void Press(string button) { Host.Hold(button); Host.Frame(); }

    [Fact]
    public void GroundedJumpPushesUpAndPlaysTheJumpSound()
    {
        Host.Reset();
        Hero h = Standing();
        Assert.True(h.isGrounded);
        Press("Jump");
        // The jump is expected to set vertical velocity to jumpForce times the fixed step, and to
        // play exactly one sound.
        Assert.Equal(h.jumpForce * Time.fixedDeltaTime, h.rb.velocity.y, 3);
        Assert.Single(HeroSound.instHeroSound.sor.OneShots);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(5, false, true)]    // coyote time: just off the ground
    [InlineData(20, false, false)]  // past the 12 grace ticks
    [InlineData(0, true, false)]    // a ceiling overhead
    public void JumpNeedsGroundOrGraceTimeAndHeadroom(int airFrames, bool ceiling, bool jumps)
    {
        Host.Reset();
        BoxCollider2D floor = Kit.Floor();
        Hero h = Kit.Hero();
        if (ceiling) Kit.Floor(2.5f);
        Host.Frame(2);
        // The floor is removed only for the air cases; with 0 air frames the hero stays grounded
        // and only the ceiling stops the jump.
        floor.gameObject.SetActive(airFrames == 0);
        Host.Frame(airFrames);
        Press("Jump");
        Assert.Equal(jumps, h.rb.velocity.y > 0f);
    }

    [Fact]
    public void HeroWalksRunsAndCrouches()
    {
        Host.Reset();
        Hero h = Standing();
        Host.Axis("Horizontal", 1f);
        Host.Frame(30);
        // Thirty frames reach full walk speed; Run then raises it to speedRun.
        Assert.Equal(h.speedWalk, h.rb.velocity.x, 3);
        Press("Run");
        Host.Frame(30);
        Assert.Equal(h.speedRun, h.rb.velocity.x, 3);
        Host.Let("Run");
        Host.Axis("Vertical", -1f);
        // Holding down for 40 frames switches to the crawl collider and the speed becomes
        // speedWalk - 3.
        Host.Frame(40);
        Assert.True(h.isCrawling && h.colCrawl.enabled && !h.colStand.enabled);
        Assert.Equal(h.speedWalk - 3f, h.rb.velocity.x, 3);
        Host.Axis("Vertical", 0f);
        Host.Frame(20);
        Assert.True(h.colStand.enabled && !h.colCrawl.enabled);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(-6f, -6f)]
    [InlineData(-28f, -22f)]
    public void MovingGroundCarriesTheHeroAtACappedSpeed(float groundSpeed, float carried)
    {
        Host.Reset();
        BoxCollider2D floor = Kit.Floor();
        Rigidbody2D ground = floor.gameObject.AddComponent<Rigidbody2D>();
        ground.bodyType = RigidbodyType2D.Kinematic;
        ground.velocity = new Vector2(groundSpeed, 0f);
        Hero h = Kit.Hero();
        h.groundRB = ground;
        // The ground position is reset after groundRB is set, so the first frame uses the ground's
        // current position.
        h.resetGroundPosition();
        Host.Frame(5);
        Assert.Equal(carried, h.rb.velocity.x, 2);
    }

    [Fact]
    public void HeroClimbsALadderAndJumpsOff()
    {
        Host.Reset();
        Hero h = Standing();
        var ledder = Kit.Make<Ledder>(l =>
        {
            Kit.Trigger(l); l.isSimple = true;
            // The ladder target is at x 0.5, and the limits at y -2 and 20 leave room to climb.
            l.target.position = new Vector3(0.5f, 0f, 0f); l.upLim.position = new Vector3(0f, 20f, 0f); l.downLim.position = new Vector3(0f, -2f, 0f);
        });
        Host.Touch(h.colStand, ledder.GetComponent<BoxCollider2D>());
        Host.Axis("Vertical", 1f);
        Host.Frame(3);
        Assert.True(h.ledding);
        // Climbing turns off gravity, snaps x to 0.5 and sets climb speed; a jump off sets ledjump
        // and gravity 10.
        Assert.Equal(0f, h.rb.gravityScale);
        Assert.Equal(0.5f, h.transform.position.x, 3);
        Assert.Equal(h.speedLedder, h.rb.velocity.y, 3);
        Host.Axis("Horizontal", 1f);
        Host.Frame(3);
        Press("Jump");
        Assert.False(h.ledding);
        Assert.True(h.ledjump);
        Assert.Equal(10f, h.rb.gravityScale);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HeroPullsACrateAndLetsGoWhenWalkingIntoIt()
    {
        Host.Reset();
        Hero h = Standing();
        var pusher = Kit.Make<HeroPush>(p => { Kit.Trigger(p); p.scrHero = h; });
        var crate = Kit.Body("pull", trigger: true);
        crate.gameObject.AddComponent<Rigidbody2D>();
        // The crate stands at x 1.5 inside the pusher's trigger, so push is set before Action.
        crate.transform.position = new Vector3(1.5f, 0f, 0f);
        Host.Touch(pusher.GetComponent<BoxCollider2D>(), crate);
        Host.Frame();
        Assert.True(h.push);
        Press("Action");
        Host.Frame();
        Assert.True(h.pulling && h.hjPull.enabled);
        // Action links the crate's body to hjPull, and moving right into the crate ends the pull.
        Assert.Equal(h.curpushRB, h.hjPull.connectedBody);
        Assert.Equal(crate.attachedRigidbody, h.hjPull.connectedBody);
        Assert.True(h.anim.GetBool("pulling"));
        Host.Axis("Horizontal", 1f);
        Host.Frame(2);
        Assert.False(h.pulling || h.hjPull.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HeroWorksASmoothLever()
    {
        Host.Reset();
        Hero h = Standing();
        var lever = Kit.Make<Lever>(l => { Kit.Trigger(l); l.target.position = new Vector3(1.2f, 0f, 0f); });
        Host.Frame();
        Host.Touch(h.colStand, lever.GetComponent<BoxCollider2D>());
        Host.Frame();
        Assert.True(h.onPult);
        Press("Action");
        Assert.True(h.onPulting);
        // Action moves the hero to the lever target at x 1.2 and keeps it there while the lever is
        // worked.
        Assert.Equal(1.2f, h.transform.position.x, 3);
        Host.Frame(20);
        Assert.Equal(0, lever.enableHandPositionCount);
        Host.Axis("Horizontal", 1f);
        Host.Frame(11);
        // Holding right for 11 frames brings leverParameter to 0.5.
        Assert.Equal(0.5f, lever.leverParameter, 3);
        Assert.Equal(1.2f, h.transform.position.x, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ChangeCyclesToolsAndTheActionEventArmsTheToolCollider()
    {
        Host.Reset();
        Hero h = Standing();
        HeroSound sound = HeroSound.instHeroSound;
        Press("Change");
        // One Change press picks state 1, the key collider and toolstate 1.
        Assert.Equal(1, h.state);
        Assert.Equal(h.colKey, h.curCol);
        Assert.Equal(1, h.animUI.GetInteger("toolstate"));
        // The action event arms the tool collider only while Action is held: off before the press,
        // on during it, off again a frame after release.
        sound.SetOnCurActionTrigger();
        Assert.False(h.colKey.enabled);
        Press("Action");
        Assert.True(h.act && h.anim.GetBool("action"));
        sound.SetOnCurActionTrigger();
        Assert.True(h.colKey.enabled);
        Host.Let("Action");
        Host.Frame();
        Assert.False(h.colKey.enabled);
        Host.Let("Change");
        Press("Change");
        Assert.Equal(h.colHam, h.curCol);
        h.noTools = true;
        // With noTools set, StateChange goes to state 2.
        h.StateChange();
        Assert.Equal(2, h.state);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void QuestItemsPackIntoSlotsInIndexOrder()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        var sprite = new Sprite();
        h.GetInterObj(0, new Sprite(), Vector2.zero);
        // Item 2 is packed into slot 1 because slot 0 is taken by item 0; slot 1's image stays
        // off.
        h.GetInterObj(2, sprite, new Vector2(3f, 3f));
        Assert.Equal(h.tranImKeys[1].position, h.imgKeys[2].transform.position);
        Assert.Equal(sprite, h.imgKeys[2].sprite);
        Assert.False(h.imgKeys[1].enabled);
        Assert.True(h.psUI.isPlaying && h.psInterObjGet.isPlaying);
        // Removing item 0 clears its sprite and moves item 2 forward into slot 0.
        h.GetOFFInterObj(0);
        Assert.False(h.keys[0]);
        Assert.Null(h.imgKeys[0].sprite);
        Assert.Equal(h.tranImKeys[0].position, h.imgKeys[2].transform.position);
    }

    [Fact]
    public void DeathLeavesACorpseAndTheNextEnableRespawns()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        h.rb.velocity = new Vector2(3f, 1f);
        h.Death();
        Assert.True(h.isDeath);
        Assert.False(h.gameObject.activeSelf);
        Assert.True(h.deathHero.activeSelf && h.pnlDeath.activeSelf);
        Assert.Equal(h.deathPos.position, h.deathHero.transform.position);
        Assert.Equal(h.deathHero.transform, h.scrCam.target);
        // Velocity (3, 1) gives the body (6, 1): x is doubled and y is kept.
        Assert.Equal(new Vector2(6f, 1f), h.rbdeathHero.velocity);
        Assert.True(h.deathmusicanim.GetBool("dead"));
        // Turning the hero back on respawns it: the body hides, dead clears and the camera goes
        // back to trCameraTarget.
        h.gameObject.SetActive(true);
        Assert.False(h.isDeath);
        Assert.False(h.deathHero.activeSelf);
        Assert.False(h.deathmusicanim.GetBool("dead"));
        Assert.Equal(h.trCameraTarget, h.scrCam.target);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData("razor", 0, false)]
    [InlineData("Untagged", 21, false)]
    [InlineData("deathcol", 0, true)]
    public void DeadlyContactsKillTheHero(string tag, int layer, bool trigger)
    {
        Host.Reset();
        Hero h = Standing();
        Host.Touch(Kit.Body(tag, layer, trigger), h.colStand);
        Host.Frame(trigger ? 5 : 1);
        Assert.False(h.isDeath && trigger);
        Host.Frame(15);
        Assert.True(h.isDeath);
    }

    [Theory]
    [InlineData(30f, true)]
    [InlineData(10f, false)]
    public void LandingAfterALongFallKills(float height, bool dies)
    {
        Host.Reset();
        Kit.Floor();
        Hero h = Kit.Hero(x => x.transform.position = new Vector3(0f, height, 0f));
        h.rb.velocity = new Vector2(0f, -40f);
        // The loop stops on landing, on death, or after 200 frames.
        for (int i = 0; i < 200 && !h.isGrounded && !h.isDeath; i++) Host.Frame();
        Assert.True(h.isGrounded || h.isDeath);
        Assert.Equal(dies, h.isDeath);
    }

    [Fact]
    public void SkinsSwapMeshesAccessoriesAndPlayASound()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        // Skin 3 sets frame 3 on every mesh, shows hatorange, hides pocket and plays one sound.
        h.SetSkins(3);
        Assert.All(h.sprmesh, m => Assert.Equal(3, m.shownFrame));
        Assert.True(h.hatorange.activeSelf);
        Assert.False(h.pocket.activeSelf);
        Assert.Single(HeroSound.instHeroSound.sor.OneShots);
        // The silent variant adds no sound, and skin 5 shows pocket again; the sound count stays
        // one.
        h.SetSkinsNOSoundNOAnim(0);
        Assert.True(h.pocket.activeSelf && !h.hatorange.activeSelf);
        h.SetSkins(5);
        Assert.All(h.sprmesh, m => Assert.Equal(5, m.shownFrame));
        Assert.True(h.pocket.activeSelf);
        Assert.Single(HeroSound.instHeroSound.sor.OneShots);
    }

    [Fact]
    public void JetpackFliesWhileJumpIsHeld()
    {
        Host.Reset();
        Hero h = Kit.Hero(x => x.jet = true);
        // Fifteen frames let the hero land before the jetpack is used.
        Host.Frame(15);
        Host.Axis("Horizontal", 1f);
        Press("Jump");
        Host.Frame();
        Assert.True(h.fly && h.psJet.isPlaying && h.sorJet.isPlaying);
        // Holding Jump flies at (speed, forceJet), and releasing it stops the flight and the jet.
        Assert.Equal(new Vector2(h.speed, h.forceJet), h.rb.velocity);
        Host.Let("Jump");
        Host.Frame();
        Assert.False(h.fly || h.psJet.isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HintCountdownShowsSecondsThenThePicture()
    {
        Host.Reset();
        // 2.5 s shows "2" and 1.5 s shows "1"; by 2.6 s the timer ends, the hint shows and the
        // count hides.
        Hero h = Kit.Hero(x => { x.tmrHintON = true; x.timerOFHINT = 2.5f; });
        Host.Frame();
        Assert.Equal("2", h.txtTimer.text);
        Host.Run(1f);
        Assert.Equal("1", h.txtTimer.text);
        Assert.True(h.tmrHintON);
        Host.Run(1.6f);
        Assert.False(h.tmrHintON);
        Assert.True(h.scrHint.goHint.activeSelf);
        Assert.False(h.scrHint.goCount.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FixedLeverSnapsFromEndToEnd()
    {
        Host.Reset();
        Hero h = Standing();
        var lever = Kit.Make<Lever>(l => { Kit.Trigger(l); l.isFixLever = true; l.target.position = new Vector3(1.2f, 0f, 0f); });
        Host.Frame();
        Host.Touch(h.colStand, lever.GetComponent<BoxCollider2D>());
        Host.Frame();
        Press("Action");
        Host.Frame(30);
        // After Action the fixed lever rests at -1.
        Assert.Equal(-1f, lever.leverParameter);
        Host.Axis("Horizontal", 1f);
        // Ten frames of holding right leave it at -1; in the next 5 it is between -1 and -0.5, and
        // within 15 more it is at 1.
        Host.Frame(10);
        Assert.Equal(-1f, lever.leverParameter);
        Host.Frame(5);
        Assert.True(lever.leverParameter > -1f && lever.leverParameter < -0.5f);
        Host.Frame(15);
        Assert.Equal(1f, lever.leverParameter);
        // Holding left for 40 frames sends it back to -1.
        Host.Axis("Horizontal", -1f);
        Host.Frame(40);
        Assert.Equal(-1f, lever.leverParameter);
    }

    [Fact]
    public void VerticalPushesAPanelButton()
    {
        Host.Reset();
        Hero h = Standing();
        var pult = Kit.Make<ControlPult>(c => { Kit.Trigger(c); c.target.position = new Vector3(1f, 0f, 0f); });
        Host.Frame();
        Host.Touch(h.colStand, pult.GetComponent<BoxCollider2D>());
        Host.Frame();
        Press("Action");
        Assert.True(h.onPulting && h.anim.GetBool("button"));
        Host.Frame(30);
        Host.Axis("Vertical", 1f);
        // Six frames of holding up put buttonParaneter between 0.2 and 1; twelve more reach 1 and
        // press up.
        Host.Frame(6);
        Assert.True(pult.buttonParaneter > 0.2f && pult.buttonParaneter < 1f);
        Host.Frame(12);
        Assert.True(pult.upPushed && pult.upSpritePushed.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
