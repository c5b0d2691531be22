using System.Linq;
using UnityEngine;
using Xunit;

public class Group6RuleTests
{
    static PultZavodPuzzle Panel()
    {
        return Kit.Make<PultZavodPuzzle>(c =>
        {
            c.sprenBats = Kit.Many<SpriteRenderer>(7);
            c.sprenLights = Kit.Many<SpriteRenderer>(7);
            c.batWeit = new[] { 3, 1, 3, 1, 3, 1, 1 };
        });
    }

    // A move the panel refuses plays "fall" and the wrong sound and leaves the slots as they are:
    // taking from an empty slot, dropping into a full slot or one of another weight, and filling
    // slot 4 while slot 5 is full, or slot 6 while slot 4 is.
    [Theory]
    [InlineData(false, 1, 1, -1)]
    [InlineData(true, 1, 1, 1)]
    [InlineData(true, 0, 1, -1)]
    [InlineData(true, 4, 3, 5)]
    [InlineData(true, 6, 1, 4)]
    public void PanelRefusesImpossibleMoves(bool taken, int pos, int weight, int full)
    {
        Host.Reset();
        Kit.Hero();
        var p = Panel();
        Host.Frame();
        for (int i = 0; i < 4; i++) p.sprenBats[i].enabled = false;
        if (full >= 0) p.sprenBats[full].enabled = true;
        p.taken = taken;
        p.curBatWeit = weight;
        p.curPosLight = pos;
        p.ManStarting();
        p.ManEnd();
        Assert.True(p.animBlock.GetBool("fall"));
        Assert.False(p.animBlock.GetBool("takegive"));
        Assert.Contains(p.wrong, p.sor.OneShots);
        Assert.Empty(Host.Errors);
    }

    // The claw takes a heavy battery from slot 4 and the cart loses its drive.
    [Fact]
    public void TakingFromCartSlotUpdatesTheCart()
    {
        Host.Reset();
        Kit.Hero();
        var mover = Kit.Make<MoverZavod>(c => { c.sprenBats = Kit.Many<SpriteRenderer>(3); c.sprenLights = Kit.Many<SpriteRenderer>(3); });
        var p = Panel();
        p.scrMover = mover;
        p.sprenBats[4].enabled = true;
        mover.sprenBats[0].enabled = true;
        mover.SetBettery();
        Host.Frame();
        p.curPosLight = 4;
        p.ManStarting();
        p.ManEnd();
        mover.sprenBats[0].enabled = false;
        p.AnimFunc();
        Assert.True(p.taken);
        Assert.Equal(3, p.curBatWeit);
        Assert.True(p.sprenBigBat.enabled);
        Assert.False(mover.anim.GetBool("motoron"));
        Assert.True(mover.indikatorRed.enabled);
        mover.StartMove();
        Assert.False(mover.anim.GetBool("go"));
    }

    // The stick moves the claw once per push until it is let go: up to 0, left to 3, right to 2.
    [Fact]
    public void StickMovesTheClawOncePerPush()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        var p = Panel();
        p.col = p.gameObject.AddComponent<BoxCollider2D>();
        p.col.isTrigger = true;
        Host.Frame();
        Host.Touch(p.col, h.colStand);
        Host.Frame();
        Host.Hold("Action");
        Host.Frame();
        Assert.True(h.onPulting);
        Host.Axis("Vertical", 1f);
        Host.Frame(3);
        Assert.Equal(0, p.curPosLight);
        Host.Axis("Vertical", 0f);
        Host.Frame();
        Host.Axis("Horizontal", -1f);
        Host.Frame(3);
        Assert.Equal(3, p.curPosLight);
        Host.Axis("Horizontal", 0f);
        Host.Frame();
        Host.Axis("Horizontal", 1f);
        Host.Frame(3);
        Assert.Equal(2, p.curPosLight);
        Assert.Empty(Host.Errors);
    }

    // The press reset: after the hero revives, the press is put back at its start.
    [Fact]
    public void PressIsResetWhenTheHeroRevives()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        var p = Kit.Make<MovingPlatform>(c =>
        {
            c.gameObject.AddComponent<Rigidbody2D>();
            c.upLim.position = new Vector3(0, 5, 0);
            c.enableControlLimPause = true;
            c.gameObject.AddComponent<PressMovingController>();
        });
        Host.Run(0.2f);
        Assert.True(p.transform.position.y > 0.5f);
        h.isDeath = true;
        Host.Frame(3);
        float y = p.transform.position.y;
        h.isDeath = false;
        Host.Frame();
        Assert.True(y > 0.5f);
        Assert.Equal(0f, p.transform.position.y);
    }

    // A platform under limit-hold control holds at the upper limit until someone releases it.
    [Fact]
    public void HeldPlatformWaitsAtUpperLimitUntilReleased()
    {
        Host.Reset();
        var p = Kit.Make<MovingPlatform>(c =>
        {
            c.gameObject.AddComponent<Rigidbody2D>();
            c.upLim.position = new Vector3(0, 1, 0);
            c.enableControlLimPause = true;
        });
        Host.Run(1f);
        Assert.True(p.upOrRightLimPause);
        Assert.Equal(1f, p.transform.position.y, 3);
        p.upOrRightLimPause = false;
        Host.Run(0.1f);
        Assert.True(p.transform.position.y < 1f);
    }

    // Without the platform flag, the drop-through stays open until the player presses up.
    [Fact]
    public void LadderTopStaysOpenUntilUp()
    {
        Host.Reset();
        var e = Kit.Make<PlatformEffectorScript>(c => c.gameObject.AddComponent<BoxCollider2D>().isTrigger = true);
        var player = Kit.Body("Player");
        Host.Touch(e.GetComponent<BoxCollider2D>(), player);
        Host.Axis("Vertical", -1f);
        Host.Frame(2);
        Host.Axis("Vertical", 0f);
        Host.Run(1f);
        Assert.False(e.boxcol.enabled);
        Host.Axis("Vertical", 1f);
        Host.Frame();
        Assert.True(e.boxcol.enabled);
    }

    // A pushing hero stops the NPC, and its partner stops too; both walk on once he lets go.
    [Fact]
    public void HeroPushStopsNpcAndItsPartner()
    {
        Host.Reset();
        Hero h = Kit.Hero();
        NPC_A Npc(float x) => Kit.Make<NPC_A>(c =>
        {
            c.rb = c.gameObject.AddComponent<Rigidbody2D>();
            c.gameObject.AddComponent<BoxCollider2D>();
            c.transform.position = new Vector3(x, 0, 0);
            c.walkingToTarget = true;
            c.speed = 1;
        });
        NPC_A a = Npc(-20), b = Npc(-22);
        a.coherenceNPC = new[] { b };
        foreach (var n in new[] { a, b }) { n.SetTargetPostion(new Vector2(10, 0)); n.StartMoveToTarget(); }
        Host.Frame(120);
        Assert.True(a.rb.velocity.x > 0 && b.rb.velocity.x > 0);
        h.transform.position = a.transform.position + new Vector3(1, 0, 0);
        Host.Touch(a.GetComponent<Collider2D>(), h.colStand);
        Host.Frame(41);
        Assert.Equal(0f, a.rb.velocity.x);
        Assert.Equal(0f, b.rb.velocity.x);
        Host.Part(a.GetComponent<Collider2D>(), h.colStand);
        Host.Frame(80);
        Assert.True(a.rb.velocity.x > 0 && b.rb.velocity.x > 0);
    }

    // 6.16: the eye follows its target at 1/220 of the distance, capped at the clamp; the
    // day-night mask grows from 0 to its full scale after π/speed seconds.
    [Fact]
    public void EyeOffsetIsScaledAndClampedAndMaskFollowsSine()
    {
        Host.Reset();
        var eye = Kit.Make<MozgEyesFollow>(c => c.trHellic.position = new Vector3(44, 0, 0));
        var mask = Kit.Make<NightAndDayMaskAnimator>(c => c.speed = Mathf.PI);
        Host.Frame();
        Assert.Equal(0.2f, eye.transform.localPosition.x, 4);
        eye.trHellic.position = new Vector3(0, 440, 0);
        Host.Frame();
        Assert.Equal(0.3f, eye.transform.localPosition.y, 4);
        Host.Run(0.96f);
        Assert.Equal(1f, mask.transform.localScale.x, 4);
    }

    // Presses: the first tick releases press 0 alone, a later up tick releases it with its
    // neighbours.
    [Fact]
    public void PressQueueReleasesFirstPressAloneThenAGroup()
    {
        Host.Reset();
        Kit.Hero();
        var ps = Enumerable.Range(0, 3).Select(i => Kit.Make<MovingPlatform>(active: false)).ToArray();
        foreach (var x in ps) x.upOrRightLimPause = x.downOrLeftLimPause = true;
        Kit.Make<PressQueueController>(c => c.platformArr = ps);
        Host.Run(1.55f);
        Assert.Equal(new[] { false, true, true }, ps.Select(x => x.downOrLeftLimPause));
        Assert.Equal(new[] { true, false, false }, ps.Select(x => x.upOrRightLimPause));
        foreach (var x in ps) x.downOrLeftLimPause = true;
        Host.Run(1.4f);
        Assert.All(ps, x => Assert.False(x.downOrLeftLimPause));
    }

    // 6.14: the poster and its overlay are picked from their arrays on enable.
    [Fact]
    public void PosterPicksItsSpritesOnEnable()
    {
        Host.Reset();
        Sprite board = new Sprite(), red = new Sprite();
        var p = Kit.Make<PlakatRandom>(c => { c.spBoard = new[] { board }; c.spRed = new[] { red }; });
        Assert.Same(board, p.sprenMain.sprite);
        Assert.Same(red, p.sprenRed.sprite);
    }

    // 6.15: the old man walks and turns round at his end marker.
    [Fact]
    public void OldManTurnsAtHisEndMarker()
    {
        Host.Reset();
        var d = Kit.Make<NPCDed1level>(c =>
        {
            c.rb = c.gameObject.AddComponent<Rigidbody2D>();
            c.isFacingRight = true;
            c.speed = 1;
            c.trStart.position = new Vector3(-5, 0, 0);
            c.trEnd.position = new Vector3(0.5f, 0, 0);
        });
        Host.Frame(5);
        Assert.Equal(1f, d.rb.velocity.x);
        Host.Run(1f);
        Assert.True(d.transform.localScale.x < 0);
        Assert.Equal(-1f, d.rb.velocity.x);
        Assert.Equal(1f, d.anim.GetFloat("speed"));
    }
}
