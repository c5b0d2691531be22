using System.Linq;
using UnityEngine;
using Xunit;

public class Group6Tests
{
    static T[] Many<T>(int n) where T : Component
    {
        return Enumerable.Range(0, n).Select(i => new GameObject("e" + i).AddComponent<T>()).ToArray();
    }

    // 6.2
    [Fact]
    public void CartSpeedFromBatteriesAndOneGoPerTrip()
    {
        Host.Reset();
        var m = Kit.Make<MoverZavod>(c => { c.sprenBats = Many<SpriteRenderer>(3); c.sprenLights = Many<SpriteRenderer>(3); });
        m.sprenBats[0].enabled = true;
        m.SetBettery();
        Assert.Equal(1.5f, m.sor.pitch);
        Assert.True(m.anim.GetBool("motoron"));
        Assert.True(m.indikatorGreen.enabled);
        m.StartMove();
        Assert.True(m.anim.GetBool("go"));
        Assert.False(m.leftcol.enabled);
        m.anim.ResetTrigger("go");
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
            c.speedToUp = c.speedToDown = 5;
            c.isSlowing = false;
        });
        var stop = p.gameObject.AddComponent<PlatformStopSoundsScript>();
        stop.sor = new GameObject("thud").AddComponent<AudioSource>();
        for (int i = 0; i < 30 && !p.GetMoveToDown(); i++) Host.Frame();
        Assert.InRange(Time.time, 0.38f, 0.46f);
        Assert.Equal(2f, p.transform.position.y, 3);
        Assert.Equal(Vector2.zero, p.rb.velocity);
        Assert.False(stop.sor.isPlaying);
        for (int i = 0; i < 30 && !p.GetMoveToUp(); i++) Host.Frame();
        Assert.Equal(0f, p.transform.position.y, 3);
        Assert.True(stop.sor.isPlaying);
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
        Host.Axis("Vertical", -1f);
        Host.Frame(2);
        Assert.False(e.boxcol.enabled);
        Host.Axis("Vertical", 0f);
        Host.Run(0.6f);
        Assert.True(e.boxcol.enabled);
    }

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
        Assert.Equal(RigidbodyType2D.Dynamic, prop.rb.bodyType);
        Assert.True(prop.getted);
        Host.Frame(5);
        prop.gameObject.SetActive(false);
        prop.gameObject.SetActive(true);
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
        Assert.True(first < 0);
        Host.Part(col, player);
        Host.Frame();
        prop.gameObject.SetActive(false);
        prop.gameObject.SetActive(true);
        prop.rb.velocity = Vector2.zero;
        Host.Touch(col, player);
        Host.Frame();
        Assert.Equal(first, prop.rb.velocity.x, 3);
    }

    // 6.13
    [Fact]
    public void PostmanBoardsCopterAndIsPutBackOnEnable()
    {
        Host.Reset();
        var home = new GameObject("street").transform;
        var h = Kit.Make<PostHelicopter>(c => c.postman.transform.SetParent(home));
        h.GetPostmanToCopter();
        Assert.Same(h.copterparent, h.postman.transform.parent);
        Assert.False(h.shadowpostman.activeSelf);
        h.gameObject.SetActive(false);
        h.gameObject.SetActive(true);
        Assert.Same(home, h.postman.transform.parent);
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
        o.position = new Vector3(4.98f, 0, 0);
        Host.Frame();
        Assert.Equal(new Vector3(-5, 0, 0), o.position);
        Host.Frame();
        Assert.Equal(-4.98f, o.position.x, 3);
    }
}
