// Group 2 (CabineLever.cs to ElevatorScript.cs): one test per job, then the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;
using Dir = COMPS_Train_7.directionen;

public class Group2Tests
{
    // A collider of tag/layer touches c's own collider; the contact's messages run in one frame.
    static BoxCollider2D Hit(Component c, string tag = "Untagged", int layer = 0, bool trigger = true)
    {
        var body = Kit.Body(tag, layer, trigger);
        Host.Touch(Own(c), body);
        Host.Frame();
        return body;
    }

    static Collider2D Own(Component c)
    {
        var col = c.GetComponent<Collider2D>();
        return col != null ? col : c.gameObject.AddComponent<BoxCollider2D>();
    }

    static void Leave(Component c, Collider2D body)
    {
        Host.Part(Own(c), body);
        Host.Frame();
    }

    static T[] Many<T>(int n) where T : Component => Enumerable.Range(0, n).Select(i => new GameObject().AddComponent<T>()).ToArray();
    static GameObject[] Objs(int n) => Enumerable.Range(0, n).Select(i => new GameObject()).ToArray();

    static Hero HeroStub(int skin = 0)
    {
        Hero.instance = Kit.Make<Hero>(h => h.skin = skin, active: false);
        return Hero.instance;
    }

    // 2.2
    static CABIN_GUN Cabin()
    {
        var gun = Kit.Make<CABIN_GUN>(g => g.gameObject.AddComponent<Animator>(), active: false);
        var pult = Kit.Make<CabinePULT>(p => p.scrCabMain = gun);
        var perf = Kit.Make<CabineTVPerfokarta>();
        CabinePanel Pan(int st) => Kit.Make<CabinePanel>(p => { p.forstate = st; p.scrMainCab = gun; p.scrPult = pult; p.scrCabPerf = perf; p.ledder = st == 2; });
        gun.scrCabPanLedder = Pan(2); gun.scrCabPanLoad = Pan(3); gun.scrCabPanTarget = Pan(4); gun.scrCabPanFIRE = Pan(5);
        gun.scrPult = pult; gun.scrPerf = perf; perf.scrPan = gun.scrCabPanTarget;
        gun.gameObject.SetActive(true);
        return gun;
    }

    [Fact]
    public void CabinLeverInStateTwoWithPoweredPanelStartsStateThree()
    {
        Host.Reset();
        var gun = Cabin();
        gun.SetState(2);
        var lever = Kit.Make<CabineLever>(l => { l.scrCabMain = gun; l.scrPan = gun.scrCabPanLedder; });
        lever.scrPan.onn = true;
        Hit(lever, "hand");
        Assert.Equal(3, gun.state);
        Assert.Equal((0f, 1f, 0f), (lever.sprenLight.color.r, lever.sprenLight.color.g, lever.sprenLight.color.b));
        Assert.Equal(new[] { lever.sndLever }, lever.sor.OneShots);
    }

    [Fact]
    public void CabinLeverWithoutPowerOnlyPlaysTheFaultSound()
    {
        Host.Reset();
        var gun = Cabin();
        gun.SetState(2);
        var lever = Kit.Make<CabineLever>(l => { l.scrCabMain = gun; l.scrPan = gun.scrCabPanLedder; });
        Hit(lever, "hand");
        Assert.Equal(2, gun.state);
        Assert.Equal(new[] { lever.sndtrk }, lever.sor.OneShots);
    }

    // 2.3
    [Fact]
    public void CameraGoesFarWithFarLimitsFollowsClampedAndFadesOut()
    {
        Host.Reset();
        var cam = Kit.Make<CameraNovem>(c =>
        {
            c._near = -25; c._far = -35; c._DownNear = -3; c._DownFar = 3; c._UpNear = 16; c._UpFar = 11; c._Left = 8; c._Right = 34;
            c.damping = 0.05f; c.target.position = new Vector3(100, 0, 0);
        });
        Host.Frame();
        cam.ChangeCamDist();
        Assert.Equal(-25f, cam._OffsetZ);
        cam.ChangeCamDist();
        Assert.Equal((-35f, 3f, 11f), (cam._OffsetZ, cam.limYmin, cam.limYmax));
        Assert.True(cam.animUICamDist.GetBool("far"));
        cam.FadeToWhite();
        Host.Run(2.1f);
        Assert.Equal(0f, cam.sprFadeToBlack.color.a);
        Assert.Equal(34f, cam.transform.position.x, 2);
        Assert.Equal(3f, cam.transform.position.y, 2);
        Assert.Equal(-35f, cam.transform.position.z, 2);
    }

    // 2.5
    static COMPS_Train_7 Train(out CameraNovem cam, out WarTrainMain war)
    {
        var c = cam = Kit.Make<CameraNovem>();
        var w = war = Kit.Make<WarTrainMain>(active: false);
        var train = Kit.Make<COMPS_Train_7>(t =>
        {
            t.scrCamera = c; t.scrWarTrain = w; t.everyframe = 1;
            t.sprShadowed = Many<SpriteRenderer>(9); t.worker_anims = Many<Animator>(6); t.compsLights = Objs(6);
            t.sndEnterOut = new[] { new AudioClip() }; t.camPoses = new[] { new GameObject().transform };
            t.initDir = new[] { Dir.up, Dir.right, Dir.down, Dir.left, Dir.up, Dir.up, Dir.right, Dir.left };
        });
        Host.Frame();
        Hit(train, "hand");
        return train;
    }

    static void Push(Dir d)
    {
        string axis = d == Dir.up || d == Dir.down ? "Vertical" : "Horizontal";
        Host.Axis(axis, d == Dir.up || d == Dir.right ? 1 : -1);
        Host.Frame();
        Host.Axis(axis, 0);
        Host.Run(0.52f);
    }

    [Fact]
    public void TrainCodeEnteredInOrderSolvesAndSendsTheTrain()
    {
        Host.Reset();
        var train = Train(out var cam, out var war);
        foreach (Dir d in train.initDir) Push(d);
        Assert.True(train.solved);
        Assert.True(war.goAllAnim.activeSelf);
        Assert.True(train.animTrain.GetBool("go"));
        Assert.Same(train.camPoses[0], cam.target);
        Assert.True(cam.farAway);
        Assert.Contains(train.sndDone, train.sorMid.OneShots);
    }

    [Fact]
    public void TrainWrongDirectionResetsAndActionLeaves()
    {
        Host.Reset();
        var train = Train(out _, out _);
        Assert.False(train.goHero.activeSelf);
        Push(Dir.up);
        Push(Dir.right);
        Assert.Equal(2, train.state);
        Push(Dir.up);
        Assert.Equal(0, train.state);
        Assert.Contains(train.sndFalse, train.sorMid.OneShots);
        Push(Dir.up);
        Assert.Equal(1, train.state);
        Host.Hold("Action");
        Host.Frame();
        Assert.False(train.onboard);
        Assert.True(train.goHero.activeSelf);
    }

    // 2.7
    static ElevatorScript Lift(SimpleButtonScript btn, bool rightDoor) => Kit.Make<ElevatorScript>(e =>
    {
        e.gameObject.AddComponent<Rigidbody2D>();
        e.gameObject.AddComponent<AudioSource>();
        e.button = btn; e.arrFloors = new float[] { 0, 10 }; e.speedVertical = 5;
        e.openLeftDoorAtBottom = !rightDoor; e.openRightDoorAtBottom = rightDoor;
        e.openLeftDoorAtTopFloor = rightDoor; e.openRightDoorAtTopFloor = !rightDoor;
    });

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ButtonElevatorClosesItsDoorRidesUpAndOpensTheFarDoor(bool rightDoor)
    {
        Host.Reset();
        var btn = Kit.Make<SimpleButtonScript>();
        var lift = Lift(btn, rightDoor);
        Transform near = rightDoor ? lift.tRightDoor : lift.tLeftDoor, far = rightDoor ? lift.tLeftDoor : lift.tRightDoor;
        Assert.Equal(14f, near.localPosition.y);
        Hit(btn, "Player");
        Host.Run(10f);
        // Snapped to the limit in each FixedUpdate; the kinematic body keeps its last velocity for one step.
        Assert.InRange(lift.transform.position.y, 10f, 10.05f);
        Assert.Equal(0f, near.localPosition.y);
        Assert.Equal(14f, far.localPosition.y);
        Assert.Contains(lift.sndStop, lift.GetComponent<AudioSource>().OneShots);
    }

    [Fact]
    public void ButtonElevatorStopsWhereTheButtonIsLetGo()
    {
        Host.Reset();
        var btn = Kit.Make<SimpleButtonScript>();
        var lift = Lift(btn, false);
        var player = Hit(btn, "Player");
        Host.Run(1.5f);
        Leave(btn, player);
        Host.Run(2f);
        Assert.InRange(lift.transform.position.y, 0.1f, 5f);
        Assert.Contains(lift.sndStop, lift.GetComponent<AudioSource>().OneShots);
    }

    [Theory]
    [InlineData(true, true, true)]
    [InlineData(true, false, false)]
    [InlineData(false, true, false)]
    public void ElevatorButtonPowerFollowsThePuzzleOnlyWhenWorkingByPower(bool byPower, bool solve, bool powered)
    {
        Host.Reset();
        var btn = Kit.Make<SimpleButtonScript>(b => b.isWorkingByPower = byPower);
        var puzzle = Kit.Make<PuzAMain>();
        Kit.Make<ElevatorButtonPowerScript>(p => { p.puzzle = puzzle; p.button = btn; });
        if (solve) puzzle.CheckPuzzle();
        Host.Frame();
        Assert.Equal(powered, btn.isPowered);
    }

    // 2.10
    [Fact]
    public void JackRaisesItsAnchorWhileTheKeyStays()
    {
        Host.Reset();
        var jack = Kit.Make<Domkrat>(d => { d.speedDomk = 1; d.limDown = 0; d.limUp = 2; });
        Hit(jack, "key");
        Host.Run(1f);
        Assert.Equal(1f, jack.sj.anchor.y, 2);
        Assert.Equal(0.5f, jack.imgRound.fillAmount, 2);
        Assert.True(jack.canvaz.activeSelf);
    }

    [Fact]
    public void JackClampsAtItsLimitAndANewEntryLowersIt()
    {
        Host.Reset();
        var jack = Kit.Make<Domkrat>(d => { d.speedDomk = 1; d.limDown = 0; d.limUp = 2; });
        var key = Hit(jack, "key");
        Host.Run(3f);
        Assert.Equal(2f, jack.sj.anchor.y);
        Leave(jack, key);
        Assert.False(jack.canvaz.activeSelf);
        Host.Touch(Own(jack), key);
        Host.Run(1f);
        Assert.Equal(1f, jack.sj.anchor.y, 1);
    }

    // 2.11
    [Fact]
    public void PotatoCrowCarriesThePotatoHomeAndLeaves()
    {
        Host.Reset();
        HeroStub();
        var crow = Kit.Make<Crow>(c => { c.numCrow = 2; c.speed = 10; c.potato.position = new Vector3(5, 0, 0); });
        Host.Run(3f);
        Assert.False(crow.gameObject.activeSelf);
        Assert.Same(crow.trPotatoBNox, crow.potato.parent);
        Assert.Equal(RigidbodyType2D.Kinematic, crow.rbPotato.bodyType);
        Assert.False(crow.colPotato.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SittingCrowFliesOffOnlyOnceTheHeroComesClose()
    {
        Host.Reset();
        var hero = HeroStub();
        hero.transform.position = new Vector3(-20, 0, 0);
        var crow = Kit.Make<Crow>(c => { c.speed = 5; c.trEndPos.position = new Vector3(50, 0, 0); });
        Hit(crow, "Player");
        Host.Run(1f);
        Assert.False(crow.fly);
        hero.transform.position = new Vector3(-4, 0, 0);
        Host.Run(2f);
        Assert.True(crow.fly);
        Assert.False(crow.gameObject.activeSelf);
    }

    // 2.12
    [Fact]
    public void MasksFollowTheCovidOption()
    {
        Host.Reset();
        var main = Kit.Make<CovidMain>();
        PlayerPrefs.SetInt("covid", 1);
        var mask = Kit.Make<CovidMask>(m => m.spRen.enabled = false);
        Assert.True(mask.spRen.enabled);
        main.MaskOff();
        Assert.False(mask.spRen.enabled);
        mask.gameObject.SetActive(false);
        main.MaskOn();
        Assert.False(mask.spRen.enabled);
    }

    // 2.13
    [Fact]
    public void HouseFrontFadesOutInsideAndBackOutside()
    {
        Host.Reset();
        var house = Kit.Make<CoverHouseNew>(h =>
        {
            h.duration = 0.5f;
            for (int i = 0; i < 2; i++) new GameObject().AddComponent<SpriteRenderer>().transform.SetParent(h.transform);
        });
        var hero = Hit(house, "herotrig");
        Host.Run(0.52f);
        Assert.Equal(2, house.sprens.Length);
        Assert.All(house.sprens, s => Assert.True(s.color.a <= 0));
        Leave(house, hero);
        Host.Run(0.52f);
        Assert.All(house.sprens, s => Assert.True(s.color.a >= 1));
    }

    [Fact]
    public void FrontTransitionHidesWhenThePlayerLeavesByTheFarSide()
    {
        Host.Reset();
        var front = Kit.Make<CoverHouseTransition>(h =>
        {
            h.left = true; h.t = 2; h.her.position = new Vector3(-3, 0, 0);
            new GameObject().AddComponent<SpriteRenderer>().transform.SetParent(h.transform);
        });
        var sp = front.sprens.Single();
        Assert.Equal(1f, sp.color.a);
        var player = Hit(front, "Player");
        player.transform.position = new Vector3(-1, 0, 0);
        Leave(front, player);
        Host.Run(2.1f);
        Assert.Equal(1f, sp.color.a);
        Host.Touch(Own(front), player);
        Host.Frame();
        player.transform.position = new Vector3(1, 0, 0);
        Leave(front, player);
        Host.Run(2.1f);
        Assert.Equal(0f, sp.color.a);
    }

    // 2.14
    [Fact]
    public void SteamVentGroupsTakeTurns()
    {
        Host.Reset();
        DoubleSteamScript Group() => Kit.Make<DoubleSteamScript>(s =>
        {
            var g = new GameObject();
            g.AddComponent<AudioSource>(); g.AddComponent<ParticleSystem>(); g.AddComponent<BoxCollider2D>();
            s.steams = new[] { g };
        });
        var groups = new[] { Group(), Group(), Group() };
        Kit.Make<DoubleSteamControllerScropt>(c => { c.time = 1; c.arrSteam = groups; });
        Host.Run(1.1f);
        Assert.Equal(new[] { false, true, false }, groups.Select(g => g.cols[0].enabled));
        Assert.Equal(new[] { false, true, false }, groups.Select(g => g.pses[0].isPlaying));
        Host.Run(2f);
        Assert.Equal(new[] { true, false, false }, groups.Select(g => g.cols[0].enabled));
    }

    [Fact]
    public void ElectroWireShowsOnAPlayerTouchAndHidesWithinASecond()
    {
        Host.Reset();
        var wire = Kit.Make<ElectroWire>(w => { w.tmr = 100; w.shapecontr.gameObject.AddComponent<UnityEngine.U2D.SpriteShapeRenderer>(); w.shape = new UnityEngine.U2D.SpriteShape[1]; });
        Host.Frame();
        Assert.False(wire.spshRen.enabled);
        Hit(wire, "Player", trigger: false);
        Assert.True(wire.spshRen.enabled);
        Assert.True(wire.sor.isPlaying);
        Assert.True(wire.psElektro.isPlaying);
        Host.Run(1.05f);
        Assert.False(wire.spshRen.enabled);
    }

    // 2.15
    [Fact]
    public void DoorClosesOnceOnALayerTenEntry()
    {
        Host.Reset();
        var door = Kit.Make<CloseDoorScript>();
        Hit(door, layer: 10);
        Assert.True(door.doorClosed.activeSelf);
        Assert.False(door.doorOpened.activeSelf);
        Assert.True(door.sor.isPlaying);
        door.sor.Stop();
        Hit(door, layer: 10);
        Assert.False(door.sor.isPlaying);
    }

    [Fact]
    public void OneShotTriggersIgnoreOtherCollidersAndRepeats()
    {
        Host.Reset();
        var door = Kit.Make<CloseDoorScript>();
        Hit(door, "Player", 9);
        Assert.False(door.doorClosed.activeSelf);

        var plat = Kit.Make<ControllerPlatformScript>(p => p.tran.position = new Vector3(0, 3, 0));
        Hit(plat);
        Hit(plat);
        Assert.Equal(2.5f, plat.tran.position.y);
        Assert.Equal(350f, plat.tran.eulerAngles.z, 3);

        var depo = Kit.Make<DEPO_1>();
        Hit(depo, "Player");
        Assert.False(depo.anim.GetBool("go"));
        Hit(depo, "hand");
        Assert.True(depo.anim.GetBool("go"));
        depo.anim.ResetTrigger("go");
        Hit(depo, "hand");
        Assert.False(depo.anim.GetBool("go"));
    }

    // 2.16
    [Fact]
    public void DeathBodyShowsTheSkinsBodyAndOneSound()
    {
        Host.Reset();
        HeroStub(skin: 3);
        var death = Kit.Make<DeathHERO>(d =>
        {
            d.ArmNear1 = Many<Transform>(2); d.ArmNear2 = Many<Transform>(2); d.ArmFar1 = Many<Transform>(2); d.ArmFar2 = Many<Transform>(2);
            d.LegNear1 = Many<Transform>(2); d.LegNear2 = Many<Transform>(2); d.LegFar1 = Many<Transform>(2); d.LegFar2 = Many<Transform>(2);
            d.sndDeath = new[] { new AudioClip(), new AudioClip() };
            d.ArmNear1[0].rotation = Quaternion.Euler(0, 0, 30);
        });
        Assert.True(death.body3.activeSelf);
        Assert.False(death.body.activeSelf);
        Assert.Single(death.sor.OneShots);
        Assert.Equal(30f, death.ArmNear1[1].eulerAngles.z, 3);
    }

    // 2.17
    [Fact]
    public void FactoryCarsAppearOneByOneWhileTheHeroIsNear()
    {
        Host.Reset();
        var main = Kit.Make<CarMovingAndColor>(c => { c.timer = 1; c.cars = Objs(3); });
        var hero = Hit(main, "herotrig");
        Host.Run(1.1f);
        Assert.Equal(2, main.cars.Count(c => c.activeSelf));
        Host.Run(1f);
        Assert.All(main.cars, c => Assert.True(c.activeSelf));
        Leave(main, hero);
        Assert.All(main.cars, c => Assert.False(c.activeSelf));
    }

    // 2.18
    [Fact]
    public void ZeppelinRestartsLeftOfTheCameraWithOnePartPerGroup()
    {
        Host.Reset();
        var zep = Kit.Make<Cepellin>(c =>
        {
            c.speed = 60000; c.trCam.position = new Vector3(100, 0, 0);
            c.gos_1 = Objs(3); c.gos_2 = Objs(2); c.go_back = Objs(2); c.sndThunder = new[] { new AudioClip() };
        });
        Host.Frame();
        Assert.Equal(620f, zep.transform.position.x);
        Host.Frame();
        Assert.Equal(-410f, zep.transform.position.x);
        foreach (var group in new[] { zep.gos_1, zep.gos_2, zep.go_back })
            Assert.Single(group, g => g.activeSelf);
        Assert.True(zep.psLightning.isPlaying);
    }

    // 2.19
    [Fact]
    public void SetZGivesTheNegatedTruncatedZAsSortingOrder()
    {
        Host.Reset();
        var z = Kit.Make<DevAdds_SetZ_Envir>(d => d.gameObject.AddComponent<SpriteRenderer>());
        z.transform.position = new Vector3(0, 0, 3.7f);
        z.Set_Z();
        Assert.Equal(-3, z.GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void DebugToolsShowAndWipePrefsAndToggleAnObject()
    {
        Host.Reset();
        PlayerPrefs.SetInt("saves", 4);
        var dbg = Kit.Make<DebugPrefsSaves>();
        Host.Frame();
        Assert.Equal("4", dbg.txtSaves.text);
        Host.Hold(KeyCode.P);
        Host.Frame();
        Assert.False(PlayerPrefs.HasKey("saves"));

        var demo = Kit.Make<DemoButtonControl>();
        demo.ControlButton();
        Assert.False(demo.butControl.activeSelf);
        demo.ControlButton();
        Assert.True(demo.butControl.activeSelf);
    }
}
