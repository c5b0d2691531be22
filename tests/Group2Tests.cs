// Group 2 (CabineLever.cs to ElevatorScript.cs): one test per job, then the rules they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Dir = COMPS_Train_7.directionen;

public class Group2Tests
{
    /// <summary>
    /// Ends a contact between the component's collider and the given body, then advances one frame
    /// so exit handling has run before the caller asserts.
    /// </summary>
    static void Leave(Component c, Collider2D body)
    {
        Host.Part(Kit.Col(c), body);
        Host.Frame();
    }


    // 2.2
    static CABIN_GUN Cabin()
    {
        // The gun is created inactive and switched on only at the end, after every panel, the pult
        // and perf point at it and at each other.
        var gun = Kit.Make<CABIN_GUN>(g => g.gameObject.AddComponent<Animator>(), active: false);
        var pult = Kit.Make<CabinePULT>(p => p.scrCabMain = gun);
        var perf = Kit.Make<CabineTVPerfokarta>();
        // Builds one panel for the given state number; only the state 2 panel gets ledder set, and
        // that panel is the one the lever tests use.
        CabinePanel Pan(int st) => Kit.Make<CabinePanel>(p => { p.forstate = st; p.scrMainCab = gun; p.scrPult = pult; p.scrCabPerf = perf; p.ledder = st == 2; });
        // Panels for states 2 to 5 are created in order, so state N is always tied to the panel
        // whose forstate is N.
        gun.scrCabPanLedder = Pan(2); gun.scrCabPanLoad = Pan(3); gun.scrCabPanTarget = Pan(4); gun.scrCabPanFIRE = Pan(5);
        gun.scrPult = pult; gun.scrPerf = perf; perf.scrPan = gun.scrCabPanTarget;
        // Activation comes last so whatever runs on activation already finds the full wiring in
        // place.
        gun.gameObject.SetActive(true);
        return gun;
    }

    [Fact]
    public void CabinLeverInStateTwoWithPoweredPanelStartsStateThree()
    {
        Host.Reset();
        var gun = Cabin();
        // With the panel's onn still false, only the lever's own power check separates this case
        // from the fault-sound test below.
        gun.SetState(2);
        var lever = Kit.Make<CabineLever>(l => { l.scrCabMain = gun; l.scrPan = gun.scrCabPanLedder; });
        lever.scrPan.onn = true;
        Kit.Hit(lever, "hand");
        // One hand hit on a powered lever moves the cabin from state 2 to 3, lights the lever
        // green (0, 1, 0) and plays exactly one clip, sndLever.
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
        // The panel is left unpowered here, so the hit must leave state at 2 and play only sndtrk.
        Kit.Hit(lever, "hand");
        Assert.Equal(2, gun.state);
        Assert.Equal(new[] { lever.sndtrk }, lever.sor.OneShots);
    }

    // 2.1
    [Fact]
    public void BatteriesInBothSlotsLightTheButtonAndAPressAdvancesTheCabin()
    {
        Host.Reset();
        // Keys 17 and 18 go into the hero's inventory first; each CabinePanelAdds hit below takes
        // one of them, so both must be held for fullness to reach 2.
        var hero = Kit.Hero();
        hero.GetInterObj(17, new Sprite(), Vector2.zero);
        hero.GetInterObj(18, new Sprite(), Vector2.zero);
        var gun = Cabin();
        gun.SetState(2);
        // State 3 is reached through state 2, as in play, and only in state 3 is the load panel's
        // collider expected to be enabled.
        gun.SetState(3);
        var pan = gun.scrCabPanLoad;
        Assert.True(pan.colid.enabled);
        // The left slot and the right slot (left left at its default) are separate objects; each
        // hit adds one to the shared panel's fullness.
        Kit.Hit(Kit.Make<CabinePanelAdds>(a => { a.scr = pan; a.left = true; }), "hand");
        Kit.Hit(Kit.Make<CabinePanelAdds>(a => a.scr = pan), "hand");
        Assert.Equal(2, pan.fullness);
        Assert.False(hero.keys[17] || hero.keys[18]);
        Assert.True(gun.scrPult.ready);
        // A full load panel makes the pult ready and red; a hand press on it then moves the cabin
        // from 3 to 4.
        Assert.Equal(Color.red, gun.scrPult.spren.color);
        Kit.Hit(gun.scrPult, "hand");
        Assert.Equal(4, gun.state);
    }

    [Fact]
    public void StageFourNeedsThePunchCardAndARemovedBatteryTurnsTheLightOff()
    {
        Host.Reset();
        var hero = Kit.Hero();
        // Key 19 is held as well as 17 and 18, because stage 4 needs perf as well as both slots.
        foreach (int k in new[] { 17, 18, 19 }) hero.GetInterObj(k, new Sprite(), Vector2.zero);
        var gun = Cabin();
        gun.SetState(4);
        var pan = gun.scrCabPanTarget;
        var left = Kit.Make<CabinePanelAdds>(a => { a.scr = pan; a.left = true; });
        Kit.Hit(left, "hand");
        Kit.Hit(Kit.Make<CabinePanelAdds>(a => a.scr = pan), "hand");
        // Both slots are filled, yet the pult is not ready until perf has been hit and kartIN is
        // true.
        Assert.False(gun.scrPult.ready);
        Kit.Hit(gun.scrPerf, "hand");
        Assert.True(gun.scrPerf.kartIN);
        Assert.True(gun.scrPult.ready);
        // The stage 4 pult shows yellow, unlike the red of stage 3.
        Assert.Equal(Color.yellow, gun.scrPult.spren.color);
        // Hitting a filled slot again takes its item out: fullness drops from 2 to 1, key 17
        // returns to the hero, and the pult loses both ready and its sprite.
        Kit.Hit(left, "hand");
        Assert.Equal(1, pan.fullness);
        Assert.True(hero.keys[17]);
        Assert.False(gun.scrPult.ready);
        Assert.False(gun.scrPult.spren.enabled);
    }

    // 2.3
    [Fact]
    public void CameraGoesFarWithFarLimitsFollowsClampedAndFadesOut()
    {
        Host.Reset();
        var cam = Kit.Make<CameraNovem>(c =>
        {
            // Near and far settings are given in pairs; ChangeCamDist alternates between them,
            // first near (-25) and then far (-35 with y limits 3 to 11).
            c._near = -25; c._far = -35; c._DownNear = -3; c._DownFar = 3; c._UpNear = 16; c._UpFar = 11; c._Left = 8; c._Right = 34;
            // The target sits at x 100, far past _Right 34, so the followed x must be clamped to
            // 34.
            c.damping = 0.05f; c.target.position = new Vector3(100, 0, 0);
        });
        Host.Frame();
        cam.ChangeCamDist();
        Assert.Equal(-25f, cam._OffsetZ);
        cam.ChangeCamDist();
        // After the second call the far pair is active: offset z -35, limYmin 3, limYmax 11, and
        // the UI animator's far flag is set.
        Assert.Equal((-35f, 3f, 11f), (cam._OffsetZ, cam.limYmin, cam.limYmax));
        Assert.True(cam.animUICamDist.GetBool("far"));
        cam.FadeToWhite();
        // After 2.1 s the fade has finished (alpha 0) and damping 0.05 has brought the camera to x
        // 34, y 3 (target y 0 clamped up to limYmin) and z -35.
        Host.Run(2.1f);
        Assert.Equal(0f, cam.sprFadeToBlack.color.a);
        Assert.Equal(34f, cam.transform.position.x, 2);
        Assert.Equal(3f, cam.transform.position.y, 2);
        Assert.Equal(-35f, cam.transform.position.z, 2);
    }

    // 2.4
    static Cat1scene Cutscene(Hero hero) => Kit.Make<Cat1scene>(c =>
    {
        // Every helper component is created inactive so only the cutscene's own logic runs; camScr
        // is taken from the hero so both use the same camera.
        c.scrMain = Kit.Make<MainScriptUI>(active: false); c.scrToolBox = Kit.Make<ToolBox>(t => t.scrHero = hero, active: false);
        c.SCRtv = Kit.Make<TV1scene>(active: false); c.scrAlarm = Kit.Make<Alarm>(active: false);
        // Six cloud objects are given; tutorial step N is expected to show cloud N+1 alone.
        c.camScr = hero.scrCam; c.tutorsClouds = Kit.Objs(6); c.hero = hero.gameObject;
    });

    [Fact]
    public void TutorialStepsShowOneCloudEachAndStepFiveEndsIt()
    {
        Host.Reset();
        var cat = Cutscene(Kit.Hero());
        Host.Frame();
        // Steps 1 to 4 each leave exactly one active cloud at index step+1, e.g. step 3 shows
        // cloud 4.
        for (int step = 1; step <= 4; step++)
        {
            cat.ChangeTutorState(step);
            Assert.Equal(step + 1, System.Array.FindIndex(cat.tutorsClouds, g => g.activeSelf));
            Assert.Single(cat.tutorsClouds, g => g.activeSelf);
        }
        // Step 5 ends the tutorial: the stone moves to layer 8, the tutor panel hides and hint
        // number 5 is set on the hero's hint instance.
        cat.ChangeTutorState(5);
        Assert.Equal(8, cat.stone.layer);
        Assert.False(cat.panelTutor.activeSelf);
        Assert.Equal(5, Hero.instHint.numOfHint);
        cat.scrMain.hintObject.SetActive(false);
        // The hint object, hidden by hand, stays hidden at 3.4 s and is shown again by 3.6 s, so
        // it comes back between those two times.
        Host.Run(3.4f);
        Assert.False(cat.scrMain.hintObject.activeSelf);
        Host.Run(0.2f);
        Assert.True(cat.scrMain.hintObject.activeSelf);
    }

    [Fact]
    public void CutsceneEndPlacesTheHeroAndTheFirstHintPressStartsTheTutorial()
    {
        Host.Reset();
        var hero = Kit.Hero();
        var cat = Cutscene(hero);
        cat.heropoint.position = new Vector3(12, 3, 0);
        // After the first frame of the cutscene the hero is off and the stone is on layer 9;
        // HeroCatOffHeroOn undoes both.
        Host.Frame();
        Assert.False(hero.gameObject.activeSelf);
        Assert.Equal(9, cat.stone.layer);
        cat.HeroCatOffHeroOn();
        Assert.True(hero.gameObject.activeSelf);
        // The hero is placed exactly at heropoint (12, 3, 0), the main music starts and the first
        // cloud appears.
        Assert.Equal(new Vector3(12, 3, 0), hero.transform.position);
        Assert.True(cat.sorMainMuse.isPlaying);
        Assert.True(cat.tutorsClouds[0].activeSelf);
        // A Hint press moves the tutorial to cloud 1 and shows the alarm cloud, while tutorstate
        // stays 0.
        Host.Hold("Hint");
        Host.Frame();
        Assert.Equal(0, cat.tutorstate);
        Assert.True(cat.tutorsClouds[1].activeSelf);
        Assert.True(cat.scrAlarm.cloud.activeSelf);
        Assert.Empty(Host.Errors);
    }

    // 2.5
    static COMPS_Train_7 Train(out CameraNovem cam, out WarTrainMain war)
    {
        // The camera and war train are created first so the train can refer to them; the war train
        // starts inactive.
        var c = cam = Kit.Make<CameraNovem>();
        var w = war = Kit.Make<WarTrainMain>(active: false);
        var train = Kit.Make<COMPS_Train_7>(t =>
        {
            // everyframe 1 is set so the train's per-frame work runs on every frame the test
            // advances.
            t.scrCamera = c; t.scrWarTrain = w; t.everyframe = 1;
            t.sprShadowed = Kit.Many<SpriteRenderer>(9); t.worker_anims = Kit.Many<Animator>(6); t.compsLights = Kit.Objs(6);
            t.sndEnterOut = new[] { new AudioClip() }; t.camPoses = new[] { new GameObject().transform };
            // Eight directions form the code; entering them in this order solves the puzzle.
            t.initDir = new[] { Dir.up, Dir.right, Dir.down, Dir.left, Dir.up, Dir.up, Dir.right, Dir.left };
        });
        Host.Frame();
        // The hand hit puts the hero on board so the train starts reading the axes.
        Kit.Hit(train, "hand");
        return train;
    }

    static void Push(Dir d)
    {
        // Up and down go to the vertical axis, left and right to the horizontal one.
        string axis = d == Dir.up || d == Dir.down ? "Vertical" : "Horizontal";
        // Up and right give +1, down and left give -1; the axis is held for one frame, released,
        // and 0.52 s then pass before the next push.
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
        // Solving hands the camera to the first camPoses entry, turns on far view, starts the war
        // train animation and plays sndDone.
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
        // The first two pushes match initDir (up, right), so state counts them as 2.
        Assert.Equal(2, train.state);
        Push(Dir.up);
        // Up is wrong at position 3 (down is expected): state falls to 0 and sndFalse plays.
        Assert.Equal(0, train.state);
        Assert.Contains(train.sndFalse, train.sorMid.OneShots);
        Push(Dir.up);
        // The same up now matches position 1, so a wrong push is not wasted as the start of a new
        // attempt.
        Assert.Equal(1, train.state);
        // Action leaves the train: onboard clears and goHero is shown again.
        Host.Hold("Action");
        Host.Frame();
        Assert.False(train.onboard);
        Assert.True(train.goHero.activeSelf);
    }

    // 2.6
    static CheckPointFactoryControllerScript Checkpoint(int queue, out QueueControllerScript gate)
    {
        // The queue gate and every NPC stand at x 5, and the checkpoint stands at x 10.
        var q = gate = Kit.Make<QueueControllerScript>(g => g.transform.position = new Vector3(5, 0, 0), active: false);
        q.npcQueueList = Enumerable.Range(0, queue).Select(i => Kit.Make<NPC_A>(n => n.transform.position = new Vector3(5, 0, 0), active: false)).ToList();
        // Each queued NPC gets a place marked as taken, so every NPC counts as standing in line.
        foreach (var n in q.npcQueueList) n.queuePlace = new QueuePlaceScript { isStandingByNPC = true };
        // Six free queue places are made; the tests mark place 2 as the hero's.
        q.queuePlaceList = Enumerable.Range(0, 6).Select(i => new QueuePlaceScript()).ToList();
        q.isCollisigNPC = true;
        var cp = Kit.Make<CheckPointFactoryControllerScript>(c =>
        {
            c.transform.position = new Vector3(10, 0, 0);
            c.queueController = q; c.npcPlaceArr = Kit.Objs(3); c.scrAnimCamera = Kit.Make<ZavodStartCamera>(active: false);
        });
        q.checkPointController = cp;
        return cp;
    }

    [Fact]
    public void CheckpointLetsTheFrontNpcThroughEveryFiveSeconds()
    {
        Host.Reset();
        // The hero stays at its default spot, near enough for the checkpoint to work, unlike the
        // idle test that moves it to x -100.
        Kit.Hero();
        var cp = Checkpoint(6, out var gate);
        var front = gate.npcQueueList[0];
        // At 4.9 s no NPC has passed yet, though the checkpoint already works and the camera's
        // move flag is set.
        Host.Run(4.9f);
        Assert.Equal(6, gate.npcQueueList.Count);
        Assert.True(cp.works);
        Assert.True(cp.scrAnimCamera.anim.GetBool("move"));
        // The first pass happens between 4.9 s and 5.1 s: the front NPC leaves the queue (6 to 5)
        // and is given checkpoint place 0.
        Host.Run(0.2f);
        Assert.Equal(5, gate.npcQueueList.Count);
        Assert.True(cp.nplPlaceBoolArr[0]);
        Assert.Equal(new[] { front }, cp.npcList);
        Assert.Equal(0, front.numPlace);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(8, 15.1f, true)]
    [InlineData(5, 5.1f, false)]
    public void CheckpointBreaksOnTheThirdPassWithTheHeroInLineOrAtOnceWhenTheLineIsShort(int queue, float seconds, bool breaking)
    {
        Host.Reset();
        Kit.Hero();
        var cp = Checkpoint(queue, out var gate);
        gate.queuePlaceList[2].isOccupiedByHero = true;
        Host.Run(seconds);
        Assert.False(cp.works);
        Assert.Equal(breaking, cp.scrAnimCamera.anim.GetBool("broken"));
        Host.Run(5f);
        Assert.Equal(queue - (breaking ? 3 : 1), gate.npcQueueList.Count);
    }

    [Fact]
    public void CheckpointStaysIdleWhileTheHeroIsFarAway()
    {
        Host.Reset();
        // The hero is placed at x -100; for 6 s nothing starts and the queue stays at 6.
        Kit.Hero().transform.position = new Vector3(-100, 0, 0);
        var cp = Checkpoint(6, out var gate);
        Host.Run(6f);
        Assert.False(cp.works);
        Assert.Equal(6, gate.npcQueueList.Count);
    }

    // 2.7
    static ElevatorScript Lift(SimpleButtonScript btn, bool rightDoor, float rest = 0) => Kit.Make<ElevatorScript>(e =>
    {
        // Each lift gets a Rigidbody2D and its own AudioSource; the ride tests read sndStop from
        // that source.
        e.gameObject.AddComponent<Rigidbody2D>();
        e.gameObject.AddComponent<AudioSource>();
        // Floors are at 0 and 10 and the speed is 5, so a full ride needs at least 2 s; the tests
        // allow 3 s or more.
        e.button = btn; e.arrFloors = new float[] { 0, 10 }; e.speedVertical = 5;
        // At the bottom one door opens and at the top the other one does, so a ride always swaps
        // which door is open.
        e.openLeftDoorAtBottom = !rightDoor; e.openRightDoorAtBottom = rightDoor;
        e.openLeftDoorAtTopFloor = rightDoor; e.openRightDoorAtTopFloor = !rightDoor;
        (rightDoor ? e.tRightDoor : e.tLeftDoor).localPosition = new Vector3(0, rest, 0);
    });

    // A door resting at a round y lands exactly on it; one at 0.3 steps past it and snaps back.
    [Theory]
    [InlineData(false, 0f)]
    [InlineData(true, 0f)]
    [InlineData(false, 0.3f)]
    [InlineData(true, 0.3f)]
    public void ButtonElevatorClosesItsDoorRidesUpAndOpensTheFarDoor(bool rightDoor, float rest)
    {
        Host.Reset();
        var btn = Kit.Make<SimpleButtonScript>();
        var lift = Lift(btn, rightDoor, rest);
        Transform near = rightDoor ? lift.tRightDoor : lift.tLeftDoor, far = rightDoor ? lift.tLeftDoor : lift.tRightDoor;
        // Before any ride the near door stands open at rest + 14, e.g. 14.3 when rest is 0.3.
        Assert.Equal(rest + 14f, near.localPosition.y);
        Kit.Hit(btn, "Player");
        // After 10 s the lift is at floor 10, the near door is back at rest and the far door is
        // open at 14.
        Host.Run(10f);
        Assert.Equal(10f, lift.transform.position.y);
        Assert.Equal(rest, near.localPosition.y);
        Assert.Equal(14f, far.localPosition.y);
        Assert.Contains(lift.sndStop, lift.GetComponent<AudioSource>().OneShots);
    }

    [Fact]
    public void ButtonElevatorStopsWhereTheButtonIsLetGo()
    {
        Host.Reset();
        var btn = Kit.Make<SimpleButtonScript>();
        var lift = Lift(btn, false);
        // The hit returns the player collider so the same body can leave the button later.
        var player = Kit.Hit(btn, "Player");
        Host.Run(1.5f);
        Leave(btn, player);
        Host.Run(2f);
        // The height is read 2 s after release, once any braking is over; it must lie between the
        // floors and not change over the next 3 s.
        float y = lift.transform.position.y;
        Assert.InRange(y, 0.1f, 5f);
        Host.Run(3f);
        Assert.Equal(y, lift.transform.position.y);
        Assert.Contains(lift.sndStop, lift.GetComponent<AudioSource>().OneShots);
    }

    [Fact]
    public void ElevatorOnAPanelOrALeverRidesUpToo()
    {
        Host.Reset();
        var pult = Kit.Make<ControlPult>();
        var lever = Kit.Make<Lever>(l => l.isFixLever = true);
        ElevatorScript Ride(ControlPult p, Lever l) => Kit.Make<ElevatorScript>(e =>
        {
            e.gameObject.AddComponent<Rigidbody2D>();
            e.controlPult = p; e.lever = l; e.arrFloors = new float[] { 0, 10 }; e.speedVertical = 5;
        });
        // One lift takes only the pult and the other only the lever, so each input alone has to be
        // able to start a ride.
        ElevatorScript byPult = Ride(pult, null), byLever = Ride(null, lever);
        pult.buttonParaneter = 1;
        lever.SetLeverParameter(1);
        Host.Frame();
        // The pult value is 1 for a single frame and then 0, so one short press has to carry the
        // lift the whole way to floor 10.
        pult.buttonParaneter = 0;
        Host.Run(3f);
        Assert.Equal(10f, byPult.transform.position.y);
        // The short press does not leave upPushed set.
        Assert.False(pult.upPushed);
        Assert.Equal(10f, byLever.transform.position.y);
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

    // 2.8
    [Fact]
    public void ControlPanelBindsTheHeroAndPressesUp()
    {
        Host.Reset();
        var hero = Kit.Hero();
        // right is set on the pult before the first frame.
        var pult = Kit.Make<ControlPult>(p => p.right = true);
        Host.Frame();
        // Contact with the player binds the hero to this pult: controlPult, onPult and targetMain
        // are set, and leaving clears them again.
        var player = Kit.Hit(pult, "Player");
        Assert.Same(pult, hero.controlPult);
        Assert.True(hero.onPult);
        Assert.Same(pult.target, hero.targetMain);
        // A value of exactly 1 sets upPushed and shows its pushed sprite.
        pult.buttonParaneter = 1;
        Host.Frame();
        Assert.True(pult.upPushed);
        Assert.True(pult.upSpritePushed.activeSelf);
        Host.Frame(5);
        Assert.True(pult.sor.time > 0.05f);   // the click plays through while the button is held
        Leave(pult, player);
        Assert.Null(hero.controlPult);
        Assert.False(hero.onPult);
    }

    [Fact]
    public void ControlPanelOnlyExactlyMinusOneOrOneChangesTheButtons()
    {
        Host.Reset();
        Kit.Hero();
        var pult = Kit.Make<ControlPult>();
        // Exactly -1 presses down and leaves up alone.
        pult.buttonParaneter = -1;
        Host.Frame();
        Assert.True(pult.downPushed && pult.downSpritePushed.activeSelf);
        Assert.False(pult.upPushed || pult.upSpritePushed.activeSelf);
        // At 0.9 down stays pressed: only -1 or 1 change the buttons, and a value in between does
        // not release them.
        pult.buttonParaneter = 0.9f;
        Host.Frame();
        Assert.True(pult.downPushed);
        // buttonReset is what releases a pressed button and hides its sprite.
        pult.buttonReset();
        Assert.False(pult.downPushed || pult.downSpritePushed.activeSelf);
    }

    // 2.9
    [Fact]
    public void DogIsFedWhenTheHandBringsTheBoneKey()
    {
        Host.Reset();
        var hero = Kit.Hero();
        // Key 3 is held, matching the bowl's numKey, so the hand hit can give it to the dog.
        hero.GetInterObj(3, new Sprite(), Vector2.zero);
        var dog = Kit.Make<Dog>();
        var bowl = Kit.Make<DogAttack>(b => { b.miska = true; b.scrHero = hero; b.numKey = 3; b.scrDog = dog; });
        // Feeding sets done, turns off the dog's collider, shows miskaWITHBONE and takes key 3
        // from the hero.
        Kit.Hit(bowl, "hand");
        Assert.True(dog.done);
        Assert.False(dog.col.enabled);
        Assert.Same(dog.miskaWITHBONE, dog.sprenMiska.sprite);
        Assert.False(hero.keys[3]);
    }

    [Fact]
    public void DogGrowlsAtAPullObjectBitesOnceAndIgnoresAnEmptyHand()
    {
        Host.Reset();
        var hero = Kit.Hero();
        var dog = Kit.Make<Dog>(d => d.sndRrrrr = new[] { new AudioClip() });
        var bowl = Kit.Make<DogAttack>(b => { b.miska = true; b.scrHero = hero; b.numKey = 3; b.scrDog = dog; });
        // A player touch only shows the bowl's cloudPack; an empty hand hit does not feed the dog.
        Kit.Hit(bowl, "Player");
        Assert.True(bowl.cloudPack.activeSelf);
        Kit.Hit(bowl, "hand");
        Assert.False(dog.done);
        // A pull contact makes the dog growl; the rrrr flag is set by 3.1 s.
        Kit.Hit(dog, "pull");
        Host.Run(3.1f);
        Assert.True(dog.anim.GetBool("rrrr"));
        var zone = Kit.Make<DogAttack>(b => b.scrDog = dog);
        // A layer 10 contact on the second DogAttack bites; the second contact adds no clip, so
        // sndKus is played once.
        Kit.Hit(zone, layer: 10);
        Kit.Hit(zone, layer: 10);
        Assert.True(dog.done);
        Assert.Equal(new[] { dog.sndKus }, dog.sor.OneShots);
    }

    // 2.10
    [Fact]
    public void JackRaisesItsAnchorWhileTheKeyStays()
    {
        Host.Reset();
        // Speed 1 with limits 0 to 2: after 1 s of key contact the anchor is at y 1 and the fill
        // is 1 / (2 - 0) = 0.5.
        var jack = Kit.Make<Domkrat>(d => { d.speedDomk = 1; d.limDown = 0; d.limUp = 2; });
        Kit.Hit(jack, "key");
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
        var key = Kit.Hit(jack, "key");
        // Three seconds would carry it to 3, but it stops at limUp 2.
        Host.Run(3f);
        Assert.Equal(2f, jack.sj.anchor.y);
        // When the key leaves, the canvas hides; touching again then lowers the anchor from 2 to
        // about 1 in 1 s.
        Leave(jack, key);
        Assert.False(jack.canvaz.activeSelf);
        Host.Touch(Kit.Col(jack), key);
        Host.Run(1f);
        Assert.Equal(1f, jack.sj.anchor.y, 1);
    }

    // 2.11
    [Fact]
    public void PotatoCrowCarriesThePotatoHomeAndLeaves()
    {
        Host.Reset();
        Kit.Hero();
        // With numCrow 2 and speed 10, the crow reaches the potato at x 5 and takes it home within
        // 3 s.
        var crow = Kit.Make<Crow>(c => { c.numCrow = 2; c.speed = 10; c.potato.position = new Vector3(5, 0, 0); });
        Host.Run(3f);
        Assert.False(crow.gameObject.activeSelf);
        // The potato ends under trPotatoBNox, kinematic and with its collider off, and the crow
        // turns itself off.
        Assert.Same(crow.trPotatoBNox, crow.potato.parent);
        Assert.Equal(RigidbodyType2D.Kinematic, crow.rbPotato.bodyType);
        Assert.False(crow.colPotato.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SittingCrowFliesOffOnlyOnceTheHeroComesClose()
    {
        Host.Reset();
        var hero = Kit.Hero();
        // At x -20 the hero is too far: even after a player contact the crow does not fly.
        hero.transform.position = new Vector3(-20, 0, 0);
        var crow = Kit.Make<Crow>(c => { c.speed = 5; c.trEndPos.position = new Vector3(50, 0, 0); });
        Kit.Hit(crow, "Player");
        Host.Run(1f);
        Assert.False(crow.fly);
        // Moving the hero to x -4 is close enough; within 2 s the crow flies off to x 50 and turns
        // itself off.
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
        // The option is set before the mask exists, so the mask is already enabled when created,
        // even though its setup disabled it.
        PlayerPrefs.SetInt("covid", 1);
        var mask = Kit.Make<CovidMask>(m => m.spRen.enabled = false);
        Assert.True(mask.spRen.enabled);
        main.MaskOff();
        Assert.False(mask.spRen.enabled);
        // A mask that is inactive is not turned back on by MaskOn.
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
            // Two child sprites are added; the house is expected to find both as sprens.
            for (int i = 0; i < 2; i++) new GameObject().AddComponent<SpriteRenderer>().transform.SetParent(h.transform);
        });
        var hero = Kit.Hit(house, "herotrig");
        // With duration 0.5, 0.52 s after the hero trigger enters is just enough for every alpha
        // to reach 0, and the same time after it leaves brings them back to 1.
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
            // left is set with the reference point at x -3; the sprite's alpha is 1 at the start.
            h.left = true; h.t = 2; h.her.position = new Vector3(-3, 0, 0);
            new GameObject().AddComponent<SpriteRenderer>().transform.SetParent(h.transform);
        });
        var sp = front.sprens.Single();
        Assert.Equal(1f, sp.color.a);
        var player = Kit.Hit(front, "Player");
        // Leaving at x -1, on the reference side of x 0, keeps alpha at 1 after the full t of 2 s.
        player.transform.position = new Vector3(-1, 0, 0);
        Leave(front, player);
        Host.Run(2.1f);
        Assert.Equal(1f, sp.color.a);
        Host.Touch(Kit.Col(front), player);
        Host.Frame();
        // Leaving at x 1, across x 0, fades the sprite out to 0 within 2.1 s.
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
            // Each group's single steam object carries the audio, particle and collider parts; the
            // tests read cols and pses from the group.
            g.AddComponent<AudioSource>(); g.AddComponent<ParticleSystem>(); g.AddComponent<BoxCollider2D>();
            s.steams = new[] { g };
        });
        var groups = new[] { Group(), Group(), Group() };
        Kit.Make<DoubleSteamControllerScropt>(c => { c.time = 1; c.arrSteam = groups; });
        // time 1 moves the turn once a second: group 1 is on at 1.1 s, and at 3.1 s the turn has
        // come round to group 0.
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
        // A huge tmr keeps the wire from showing on its own, so only the player touch shows it.
        var wire = Kit.Make<ElectroWire>(w => { w.tmr = 100; w.shapecontr.gameObject.AddComponent<UnityEngine.U2D.SpriteShapeRenderer>(); w.shape = new UnityEngine.U2D.SpriteShape[1]; });
        Host.Frame();
        Assert.False(wire.spshRen.enabled);
        // A non-trigger player collision shows the shape, starts sound and particles, and the
        // shape hides again within 1.05 s.
        Kit.Hit(wire, "Player", trigger: false);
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
        // A layer 10 entry swaps the open door object for the closed one and plays the sound.
        Kit.Hit(door, layer: 10);
        Assert.True(door.doorClosed.activeSelf);
        Assert.False(door.doorOpened.activeSelf);
        Assert.True(door.sor.isPlaying);
        door.sor.Stop();
        // The sound is stopped by hand first; a second entry must not play it again, which proves
        // the door closes only once.
        Kit.Hit(door, layer: 10);
        Assert.False(door.sor.isPlaying);
    }

    [Fact]
    public void OneShotTriggersIgnoreOtherCollidersAndRepeats()
    {
        Host.Reset();
        var door = Kit.Make<CloseDoorScript>();
        // A player on layer 9 does not close the door.
        Kit.Hit(door, "Player", 9);
        Assert.False(door.doorClosed.activeSelf);

        var plat = Kit.Make<ControllerPlatformScript>(p => p.tran.position = new Vector3(0, 3, 0));
        // Two hits move the platform only once: y goes from 3 to 2.5 and z turns to 350 degrees.
        Kit.Hit(plat);
        Kit.Hit(plat);
        Assert.Equal(2.5f, plat.tran.position.y);
        Assert.Equal(350f, plat.tran.eulerAngles.z, 3);

        var depo = Kit.Make<DEPO_1>();
        // The depot ignores the player, starts go on the first hand hit, and never starts it
        // again.
        Kit.Hit(depo, "Player");
        Assert.False(depo.anim.GetBool("go"));
        Kit.Hit(depo, "hand");
        Assert.True(depo.anim.GetBool("go"));
        depo.anim.ResetTrigger("go");
        Kit.Hit(depo, "hand");
        Assert.False(depo.anim.GetBool("go"));
    }

    // 2.16
    [Fact]
    public void DeathBodyShowsTheSkinsBodyAndOneSound()
    {
        Host.Reset();
        // Skin 3 is expected to show body3 instead of the default body.
        Kit.Hero(h => h.skin = 3);
        var death = Kit.Make<DeathHERO>(d =>
        {
            d.ArmNear1 = Kit.Many<Transform>(2); d.ArmNear2 = Kit.Many<Transform>(2); d.ArmFar1 = Kit.Many<Transform>(2); d.ArmFar2 = Kit.Many<Transform>(2);
            d.LegNear1 = Kit.Many<Transform>(2); d.LegNear2 = Kit.Many<Transform>(2); d.LegFar1 = Kit.Many<Transform>(2); d.LegFar2 = Kit.Many<Transform>(2);
            // Two death clips are given, but exactly one is played.
            d.sndDeath = new[] { new AudioClip(), new AudioClip() };
            // ArmNear1[1] is expected to copy the 30 degree z turn of ArmNear1[0].
            d.ArmNear1[0].rotation = Quaternion.Euler(0, 0, 30);
        });
        Assert.True(death.body3.activeSelf);
        Assert.False(death.body.activeSelf);
        Assert.Single(death.sor.OneShots);
        Assert.Equal(30f, death.ArmNear1[1].eulerAngles.z, 3);
        // With min equal to max on both axes, x 5 and y 10 always give velocity (0.1, 0.2).
        var key = Kit.Make<DeathKeyHammer>(k => { k.xmin = k.xmax = 5; k.ymin = k.ymax = 10; });
        Assert.Equal(0.1f, key.rb.velocity.x, 4);
        Assert.Equal(0.2f, key.rb.velocity.y, 4);
    }

    // 2.17
    [Fact]
    public void FactoryCarsAppearOneByOneWhileTheHeroIsNear()
    {
        Host.Reset();
        // timer 1 with three cars: two are shown at 1.1 s and all three at 2.1 s while the hero
        // trigger stays.
        var main = Kit.Make<CarMovingAndColor>(c => { c.timer = 1; c.cars = Kit.Objs(3); });
        var hero = Kit.Hit(main, "herotrig");
        Host.Run(1.1f);
        Assert.Equal(2, main.cars.Count(c => c.activeSelf));
        Host.Run(1f);
        Assert.All(main.cars, c => Assert.True(c.activeSelf));
        // When the hero leaves, every car hides at once.
        Leave(main, hero);
        Assert.All(main.cars, c => Assert.False(c.activeSelf));
    }

    [Fact]
    public void FactoryCarRestartsItsLineWithNewCargo()
    {
        Host.Reset();
        var main = Kit.Make<CarMovingAndColor>();
        // Every public Color[] field gets blue alone, so whatever colour the car picks is blue.
        foreach (var f in typeof(CarMovingAndColor).GetFields().Where(f => f.FieldType == typeof(Color[]))) f.SetValue(main, new[] { Color.blue });
        var car = Kit.Make<CAR_Big_Zavod>(c =>
        {
            c.scrMain = main; c.linemove = true; c.speed = 100; c.trLineEnd.position = new Vector3(10, 0, 0);
            c.clip = new[] { new AudioClip() }; c.cargo = Kit.Objs(2); c.sprenColorsParts = Kit.Many<SpriteRenderer>(1);
        });
        Assert.Equal(Color.blue, car.sprenColorsParts[0].color);
        // At speed 100, five frames are enough to reach trLineEnd at x 10; the car stays there
        // while cargo is shown.
        Host.Frame(5);
        Assert.Equal(10f, car.transform.position.x);
        car.cargo[0].SetActive(false); car.cargo[1].SetActive(false);
        // Once all cargo is hidden, the car restarts at x 0 with exactly one cargo shown.
        Host.Frame();
        Assert.Equal(0f, car.transform.position.x);
        Assert.Single(car.cargo, g => g.activeSelf);
        // stoped keeps the car at x 0.
        car.stoped = true;
        Host.Frame(3);
        Assert.Equal(0f, car.transform.position.x);
    }

    // 2.18
    [Fact]
    public void ZeppelinRestartsLeftOfTheCameraWithOnePartPerGroup()
    {
        Host.Reset();
        var zep = Kit.Make<Cepellin>(c =>
        {
            // Speed 60000 with the camera at x 100: one frame takes the zeppelin to x 620, and the
            // next puts it back at x -410.
            c.speed = 60000; c.trCam.position = new Vector3(100, 0, 0);
            c.gos_1 = Kit.Objs(3); c.gos_2 = Kit.Objs(2); c.go_back = Kit.Objs(2); c.sndThunder = new[] { new AudioClip() };
        });
        Host.Frame();
        Assert.Equal(620f, zep.transform.position.x);
        Host.Frame();
        Assert.Equal(-410f, zep.transform.position.x);
        // After the restart each group shows exactly one part, and the lightning plays.
        foreach (var group in new[] { zep.gos_1, zep.gos_2, zep.go_back })
            Assert.Single(group, g => g.activeSelf);
        Assert.True(zep.psLightning.isPlaying);
    }

    [Fact]
    public void CloudStripScrollsOneSpriteWidthThenStartsOver()
    {
        Host.Reset();
        foreach (float dir in new[] { 1f, -1f })   // right, then left
        {
            var c = Kit.Make<CloudsMove>(x =>
            {
                // Speed ±5 with a sprite 10 wide: after 1 s x is ±5, and by 2.1 s the strip has
                // gone one width and started over near 0.
                x.speed = 5 * dir;
                x.spren.sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(10, 1, 0)) };
            });
            Host.Run(1f);
            Assert.Equal(5f * dir, c.transform.position.x, 1);
            Host.Run(1.1f);
            // Multiplying by dir lets one range check both directions.
            Assert.InRange(c.transform.position.x * dir, 0f, 1f);
        }
    }

    // 2.19
    [Fact]
    public void SetZGivesTheNegatedTruncatedZAsSortingOrder()
    {
        Host.Reset();
        var z = Kit.Make<DevAdds_SetZ_Envir>(d => d.gameObject.AddComponent<SpriteRenderer>());
        // z 3.7 becomes sorting order -3: the fraction is dropped and the sign turned.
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
        // Holding P deletes the saves key that was shown as "4".
        Host.Hold(KeyCode.P);
        Host.Frame();
        Assert.False(PlayerPrefs.HasKey("saves"));

        var demo = Kit.Make<DemoButtonControl>();
        // Each ControlButton call switches butControl: the first hides it and the second shows it
        // again.
        demo.ControlButton();
        Assert.False(demo.butControl.activeSelf);
        demo.ControlButton();
        Assert.True(demo.butControl.activeSelf);
    }
}
