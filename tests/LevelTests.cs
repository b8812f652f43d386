// A bus level as the game joins it, driven from the engine's messages and the level's public calls.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LevelTests : LevelTest
{
    /// <summary>
    /// Reads LevelCore's non-public static CHECKPOINT_POSITION through reflection. The start and
    /// respawn tests compare it with the car's position or the respawn point.
    /// </summary>
    static Vector3 CheckPoint() => (Vector3)typeof(LevelCore).GetField("CHECKPOINT_POSITION", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    /// <summary>
    /// Builds a collision against a new object of the given name, with room for one contact. The
    /// crash tests tell a harmless hit from a failing one only by that name, such as Barrel against
    /// Wall.
    /// </summary>
    static Collision Hit(string name) => new Collision { gameObject = Named(name), contacts = new ContactPoint[1] };

    /// <summary>
    /// Keeps a fixed order, front left, front right, back left, back right, so Assert.All checks
    /// all four wheels alike.
    /// </summary>
    static WheelCollider[] Wheels(BusLevel bus) => new[] { bus.carScript.FrontLeftWheel, bus.carScript.FrontRightWheel, bus.carScript.BackLeftWheel, bus.carScript.BackRightWheel };

    /// <summary>
    /// Reads the _Blend float from the material of the car's first child renderer. The driving test
    /// expects it at 0.8 while braking and at 0 under throttle.
    /// </summary>
    static float Blend(BusLevel bus) => bus.car.GetComponentInChildren<Renderer>().material.GetFloat("_Blend");

    [Fact]
    public void LevelStart_SetsUpThePausedLevel()
    {
        // Starts in editor mode with scene index 5. The active level then reads 3, and the gear id
        // of -1 is expected back at 1.
        Application.isEditor = true;
        Application.loadedLevel = 5;
        Car.GEAR_ID = -1;
        BusLevel bus = StartLevel();
        Assert.Equal(3, CoreSettings.GetActiveLevel());
        Assert.NotNull(bus.hud.GetComponent<HUD_Live>());
        Assert.True(bus.levelCore.GetComponent<LevelClock>().pause);
        Assert.True(LevelCore.PAUSE);
        Assert.Equal(1, Car.GEAR_ID);
        // The car is expected to start exactly on the stored checkpoint.
        Assert.Equal(bus.car.transform.position, CheckPoint());
        Assert.True(bus.sound.GetComponent<SoundClass>().engine.isPlaying);
        Assert.NotNull(bus.level.GetComponent<SceneFadeInOut>());
    }

    [Fact]
    public void Driving_AxesSetTorqueSteeringAndBrakeLights()
    {
        BusLevel bus = StartLevel();
        // Full reverse on the axis with half left steering, plus one touch. After one 0.02 s frame
        // every wheel has 0 motor torque and 60 brake torque, and the front left wheel steers 12.5
        // degrees.
        EngineHost.SetAxis("Vertical", -1);
        EngineHost.SetAxis("Horizontal", -0.5f);
        EngineHost.touches.Add(new Touch { position = new Vector2(1820, 1000) });
        bus.Frame(0.02f);
        Assert.All(Wheels(bus), w => Assert.Equal((0f, 60f), (w.motorTorque, w.brakeTorque)));
        Assert.Equal(12.5f, bus.carScript.FrontLeftWheel.steerAngle);
        Assert.Equal(0.8f, Blend(bus));
        // The first frame with input already unpauses the level that StartLevel left paused.
        Assert.False(LevelCore.PAUSE);

        // With the touch gone and full throttle, every wheel gets 30 motor torque and no brake,
        // and the blend falls to 0. The horizontal axis is still -0.5 here, yet the front right
        // wheel reads -12.5.
        EngineHost.touches.Clear();
        EngineHost.SetAxis("Vertical", 1);
        bus.Frame(0.02f);
        Assert.All(Wheels(bus), w => Assert.Equal((30f, 0f), (w.motorTorque, w.brakeTorque)));
        Assert.Equal(-12.5f, bus.carScript.FrontRightWheel.steerAngle);
        Assert.Equal(0f, Blend(bus));
    }

    [Fact]
    public void Driving_OnAndroidTheHudPedalsDriveAndTheGearboxReverses()
    {
        // On Android two touches at screen points drive the car. One frame of both sets gear -1
        // and -27 motor torque on every wheel.
        Application.platform = RuntimePlatform.Android;
        BusLevel bus = StartLevel();
        EngineHost.touches.Add(new Touch { position = new Vector2(100, 1100) });
        EngineHost.touches.Add(new Touch { position = new Vector2(500, 1100) });
        bus.Frame(0.02f);
        Assert.Equal(-1, Car.GEAR_ID);
        Assert.All(Wheels(bus), w => Assert.Equal(-27f, w.motorTorque));
        Assert.False(LevelCore.PAUSE);

        // Moving the second touch from x 500 to x 300 turns the input into 60 brake torque, and
        // the clock has started counting.
        EngineHost.touches[1] = new Touch { position = new Vector2(300, 1100) };
        bus.Frame(0.02f);
        Assert.Equal(60f, bus.carScript.FrontLeftWheel.brakeTorque);
        Assert.True(LevelClock.GetTime() > 0);
    }

    [Fact]
    public void LevelClock_CountsUpWhileRunningAndTakesExtraTime()
    {
        BusLevel bus = StartLevel();
        // One second at full throttle leaves the clock at 0.98, one 0.02 s frame short of the time
        // run. Extra time adds straight on: 0.98 + 5 = 5.98.
        EngineHost.SetAxis("Vertical", 1);
        bus.Run(1);
        Assert.Equal(0.98f, LevelClock.GetTime());
        LevelClock.AddExtraTime(5);
        Assert.Equal(5.98f, LevelClock.GetTime());
    }

    [Fact]
    public void LevelClock_TimeTrialCountsDownFromThirty()
    {
        // In time trial the clock counts down, so the same one-second run gives 30 - 0.98 = 29.02.
        GameSettings.TIME_TRIAL = true;
        BusLevel bus = StartLevel();
        EngineHost.SetAxis("Vertical", 1);
        bus.Run(1);
        Assert.Equal(29.02f, LevelClock.GetTime());
    }

    [Fact]
    public void Finish_EndsTheLevelOnceAfterTheCarStaysThere()
    {
        // Active level 4 shows up in the logged event as "Level Complete 4: 0".
        CoreSettings.SetActiveLevel(4);
        BusLevel bus = StartLevel();
        bus.finish.SetActive(true);
        // The car sits on the finish from the first frame. At 0.38 s the end screen is still
        // hidden, and the next 0.02 s frame, at 0.40 s, shows it. Assert.Single checks that the
        // completion event is logged just once.
        bus.car.transform.position = bus.finish.transform.position;
        bus.Run(0.38f);
        Assert.False(bus.hud.GetComponent<HUD_EndLevel>().visible);
        bus.Frame(0.02f);
        Assert.True(bus.hud.GetComponent<HUD_EndLevel>().visible);
        // Ending also hides the steering wheel, freezes the car body, pauses the clock and stops
        // the engine sound.
        Assert.False(bus.hud.GetComponentInChildren<HUD_SteerWheel>().visible);
        Assert.True(bus.car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(bus.levelCore.GetComponent<LevelClock>().pause);
        Assert.False(bus.sound.GetComponent<SoundClass>().engine.isPlaying);
        Assert.Equal("Level Complete 4: 0", Assert.Single(Events));
    }

    [Fact]
    public void Finish_ADelayedEndWaits()
    {
        BusLevel bus = StartLevel();
        // With a one-second delay, nothing is on screen at 0.9 s and the end screen is up at 1.1
        // s.
        LevelCore.ShowEndLevelForSeconds(1);
        bus.Run(0.9f);
        Assert.False(LevelCore.IsScreenDisplay());
        bus.Run(0.2f);
        Assert.True(bus.hud.GetComponent<HUD_EndLevel>().visible);
    }

    [Fact]
    public void Finish_NothingAfterAFailedLevel()
    {
        BusLevel bus = StartLevel();
        // Once the level has failed, an end request from an InteractiveCheckpoint shows no end
        // screen and logs no event.
        LevelCore.ShowFailedLevel(Vector3.zero);
        Named("Interactive").AddComponent<InteractiveCheckpoint>().ShowEndLevel();
        Assert.False(bus.hud.GetComponent<HUD_EndLevel>().visible);
        Assert.Empty(Events);
    }

    [Fact]
    public void Crash_AnUnlistedObjectFailsTheLevel()
    {
        BusLevel bus = StartLevel();
        // Neither a collision with Barrel nor a trigger from Crate fails the level.
        bus.car.SendMessage("OnCollisionEnter", Hit("Barrel"));
        bus.car.SendMessage("OnTriggerEnter", Named("Crate").AddComponent<Collider>());
        Assert.False(LevelCore.IsScreenDisplay());

        // A hit on Wall does fail it. The crash sound, the hidden gearbox and the frozen body come
        // at once, but the failed screen is still hidden at 1.4 s and up by 1.6 s.
        bus.car.SendMessage("OnCollisionEnter", Hit("Wall"));
        Assert.True(bus.sound.GetComponent<SoundClass>().crash.isPlaying);
        Assert.False(bus.hud.GetComponentInChildren<HUD_Gearbox>().visible);
        Assert.True(bus.car.GetComponent<Rigidbody>().isKinematic);
        bus.Run(1.4f);
        Assert.False(bus.hud.GetComponent<HUD_Failed>().visible);
        bus.Run(0.2f);
        Assert.True(bus.hud.GetComponent<HUD_Failed>().visible);
    }

    [Fact]
    public void Crash_AfterALandmineTheMedicalCarStopsLater()
    {
        BusLevel bus = StartLevel();
        // With both flags on, a mine trigger leaves the body moving. The failed screen and the
        // freeze come together, between 1.9 s and 2.1 s.
        GameSettings.LANDMINE_EXPLODE = GameSettings.MEDICAL_CAR = true;
        bus.car.SendMessage("OnTriggerEnter", Named("Mine").AddComponent<Collider>());
        Assert.False(bus.car.GetComponent<Rigidbody>().isKinematic);
        bus.Run(1.9f);
        Assert.False(bus.hud.GetComponent<HUD_Failed>().visible);
        bus.Run(0.2f);
        Assert.True(bus.hud.GetComponent<HUD_Failed>().visible);
        Assert.True(bus.car.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void Crash_CargoIgnoresItsListAndAllWhileDeactivated()
    {
        StartLevel();
        // A Wagon on its own object with a rigidbody, used as Cargo, takes the same collision and
        // trigger messages as the car.
        GameObject load = Named("Load");
        load.AddComponent<Rigidbody>();
        Cargo cargo = load.AddComponent<Wagon>();
        // Caravan is ignored, and while the cargo is deactivated even Wall does nothing. After
        // Resume, a Wall trigger fails the level.
        cargo.SendMessage("OnCollisionEnter", Hit("Caravan"));
        cargo.Deactive();
        cargo.SendMessage("OnCollisionEnter", Hit("Wall"));
        Assert.False(LevelCore.IsScreenDisplay());
        cargo.Resume();
        cargo.SendMessage("OnTriggerEnter", Named("Wall").AddComponent<Collider>());
        Assert.True(LevelCore.IsScreenDisplay());
    }

    [Fact]
    public void Pause_StopsTheLevelAndTheSecondCallBringsItBack()
    {
        BusLevel bus = StartLevel();
        EngineHost.SetAxis("Vertical", 1);
        // Half a second at full throttle gives the body a velocity to compare after the pause
        // round trip.
        bus.Run(0.5f);
        Vector3 velocity = bus.car.GetComponent<Rigidbody>().velocity;
        var sounds = bus.sound.GetComponent<SoundClass>();
        sounds.carSiren.Play();
        // The first ShowPause shows the pause screen and hides the accelerator. It also freezes
        // the body and the clock and silences the idle and siren sounds.
        LevelCore.ShowPause();
        Assert.True(bus.hud.GetComponent<HUD_Pause>().visible);
        Assert.False(bus.hud.GetComponentInChildren<HUD_Accelerate>().visible);
        Assert.True(bus.car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(bus.levelCore.GetComponent<LevelClock>().pause);
        Assert.False(bus.levelCore.idleSound.enabled);
        Assert.False(sounds.carSiren.isPlaying);

        // The second call undoes each of those and restores the very velocity saved before the
        // pause.
        LevelCore.ShowPause();
        Assert.False(bus.hud.GetComponent<HUD_Pause>().visible);
        Assert.True(bus.hud.GetComponentInChildren<HUD_Accelerate>().visible);
        Assert.Equal(velocity, bus.car.GetComponent<Rigidbody>().velocity);
        Assert.False(bus.levelCore.GetComponent<LevelClock>().pause);
        Assert.True(bus.levelCore.idleSound.enabled);
        Assert.True(sounds.carSiren.isPlaying);

        // With the siren preference turned off, Pause followed by Return brings the level back
        // without restarting the siren.
        PlayerPrefsX.SetBool("sirenEnabled", false);
        LevelCore.Pause();
        LevelCore.Return();
        Assert.False(sounds.carSiren.isPlaying);
    }

    [Fact]
    public void Health_DamageCountsOnceActivatedAndLessBelowHalf()
    {
        BusLevel bus = StartLevel();
        // Damage taken before HUD_HealthBar.Active leaves health at 1.
        LevelCore.ChangeHealt(30);
        Assert.Equal(1f, LevelCore.HEALTH);
        HUD_HealthBar.Active();
        Assert.True(bus.hud.GetComponent<HUD_HealthBar>().visible);
        // After activation, hits of 30 and 5 take 0.2 together. At 0.4, below half, the same hit
        // of 30 takes only 0.1.
        LevelCore.ChangeHealt(30);
        LevelCore.ChangeHealt(5);
        Assert.Equal(0.8, LevelCore.HEALTH, 4);
        LevelCore.HEALTH = 0.4f;
        LevelCore.ChangeHealt(30);
        Assert.Equal(0.3, LevelCore.HEALTH, 4);
        // A lethal hit zeroes the health, sets FAIL_TYPE to 0 whatever it was before (here 2) and
        // fails the level.
        LevelCore.FAIL_TYPE = 2;
        LevelCore.ChangeHealt(100);
        Assert.Equal(0f, LevelCore.HEALTH);
        Assert.Equal(0, LevelCore.FAIL_TYPE);
        Assert.True(LevelCore.IsScreenDisplay());
    }

    [Fact]
    public void Health_TheRunningClockDrainsItUntilBusCoreTurnsThatOff()
    {
        BusLevel bus = StartLevel();
        HUD_HealthBar.Active();
        EngineHost.SetAxis("Vertical", 1);
        // Running for 0.1 s drains four steps of 0.0001. After that the health stops changing: the
        // value read at 0.4 s still holds at 0.9 s.
        bus.Run(0.1f);
        Assert.Equal(1 - 4 * 0.0001, LevelCore.HEALTH, 5);
        bus.Run(0.3f);
        float health = LevelCore.HEALTH;
        bus.Run(0.5f);
        Assert.Equal(health, LevelCore.HEALTH);

        // With HEALTH_AUTO_DESTROY on, one frame from 0.00005 fails the level with FAIL_TYPE 2,
        // unlike the 0 that a damage hit leaves.
        LevelCore.HEALTH_AUTO_DESTROY = true;
        LevelCore.HEALTH = 0.00005f;
        bus.Frame(0.02f);
        Assert.Equal(2, LevelCore.FAIL_TYPE);
        Assert.True(LevelCore.IsScreenDisplay());
    }

    [Fact]
    public void RespawnPoint_StoresWhereTheCarEntered()
    {
        BusLevel bus = StartLevel();
        // The respawn marker starts with its renderer off.
        Assert.False(bus.respawn.GetComponent<Renderer>().enabled);
        // One frame with the car at z 14 stores the respawn position as the checkpoint, without
        // failing the level.
        bus.car.transform.position = new Vector3(0, 0, 14);
        bus.Frame(0.02f);
        Assert.Equal(bus.respawn.transform.position, CheckPoint());
        Assert.False(LevelCore.IsScreenDisplay());
    }

    /// <summary>
    /// Builds a checkpoint on a new Point object for the given car. It has a Tube child, a
    /// delayTarget of 5 and no scripted targets. Its compass lists this point and a second object,
    /// Next, made by the Create overload with false, which the first way point test expects to be
    /// switched on at the end.
    /// </summary>
    static CheckPointPlus WayPoint(GameObject car)
    {
        GameObject point = Named("Point");
        var checkPoint = point.AddComponent<CheckPointPlus>();
        checkPoint.car = car;
        checkPoint.tube = BusLevel.Create("Tube", point);
        checkPoint.delayTarget = 5;
        checkPoint.nextTargetObject = new GameObject[0];
        checkPoint.compass = Named("Compass").AddComponent<Compass>();
        checkPoint.compass.wayPoints = new[] { point, BusLevel.Create("Next", null, 0, false) };
        return checkPoint;
    }

    [Fact]
    public void WayPoint_FillsTheBarThenMovesOnToTheNext()
    {
        GameObject car = Named("Car");
        CheckPointPlus point = WayPoint(car);
        car.transform.position = new Vector3(0, 0, 10);
        // At z 10, one frame turns the tube 1.8 degrees around y.
        Frames(1);
        Assert.Equal(1.8f, point.tube.transform.localEulerAngles.y, 3);
        car.transform.position = new Vector3(0, 0, 2);
        // Three frames at z 2 show the bar at 0.6, three of the five delayTarget steps. Going back
        // to z 10 hides the bar again.
        Frames(3);
        Assert.True(HUD_CheckPointBar.visible);
        Assert.Equal(0.6f, HUD_CheckPointBar.value);
        car.transform.position = new Vector3(0, 0, 10);
        Frames(1);
        Assert.False(HUD_CheckPointBar.visible);

        // At the point itself, five frames still leave it standing and the sixth destroys it. Its
        // destruction turns on the health system and the Next way point.
        car.transform.position = Vector3.zero;
        Frames(5);
        Assert.True(point);
        Frames(1);
        Assert.False(point);
        Assert.True(LevelCore.HEALTH_ACTIVE);
        Assert.True(point.compass.wayPoints[1].activeSelf);
    }

    [Fact]
    public void WayPoint_RunsItsScriptedMessagesWithSleeps()
    {
        CheckPointPlus point = WayPoint(Named("Car"));
        point.car.transform.position = new Vector3(0, 0, 10);
        point.isDebug = true;
        // Hidden comes from the same Create overload as Next, so Active is expected to switch it
        // on.
        GameObject shown = Named("Shown"), hidden = BusLevel.Create("Hidden", null, 0, false);
        var receiver = Named("Receiver").AddComponent<Receiver>();
        GameObject r = receiver.gameObject;
        point.nextTargetObject = new[] { shown, hidden, r, r, r };
        // Each call name pairs with the object at the same index, and a comma splits a call from
        // its argument, received as "PlayAnimation run". With isDebug the list runs on the first
        // frame although the car stays at z 10. Sleep,1 holds back the rest, so Open is missing
        // after 50 frames and present after 52.
        point.nextTargetFuntcionName = new[] { "Deactive", "Active", "PlayAnimation,run", "Sleep,1", "Open" };
        Frames(1);
        Assert.False(shown.activeSelf);
        Assert.True(hidden.activeSelf);
        Assert.Equal(new[] { "PlayAnimation run" }, receiver.got);
        Frames(49);
        Assert.Single(receiver.got);
        Frames(2);
        Assert.Equal("Open", receiver.got[1]);

        // Reached, on a system that writes 0,5: the messages after the sleep still come, then the point is gone.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // This new car stands on the point, so the five delayTarget steps pass within six frames.
        // The half-second sleep then holds Open for about 26 frames, making the count three, and
        // the point goes one frame later.
        CheckPointPlus reached = WayPoint(Named("Car"));
        reached.nextTargetObject = new[] { r, r };
        reached.nextTargetFuntcionName = new[] { "Sleep,0.5", "Open" };
        Frames(6);
        Assert.True(reached);
        Frames(26);
        Assert.Equal(3, receiver.got.Count);
        Frames(1);
        Assert.False(reached);
    }

    [Theory]
    [InlineData("bus", 2.0f)]
    [InlineData("taxi", 4.8f)]
    [InlineData("delivery", 1.2f)]
    [InlineData("ambulance", 2.0f)]
    public void Docking_HoldsTheCarWhileThePassengerBoards(string kind, float seconds)
    {
        // A fresh BusLevel without StartLevel. The bus stop's CheckPointPlus is set to a single
        // kind, and all three scene fields point at the bus scene, so each kind has one to show.
        var bus = new BusLevel();
        var stop = bus.busStop.GetComponent<CheckPointPlus>();
        stop.isBus = kind == "bus";
        stop.isTaxi = kind == "taxi";
        stop.isDelivery = kind == "delivery";
        stop.isAmbulance = kind == "ambulance";
        stop.taxiScene = stop.deliveryScene = stop.ambulanceScene = bus.busScene;
        stop.deliveryBox = Named("Box");
        // 0.3 s of throttle, then release. Placing the car at z 28 docks it within one frame. HUD,
        // radar and car go inactive, the car script is off, the body frozen and the clock paused.
        // The finish and the scene are shown, and the passenger walks, or idles for a delivery.
        EngineHost.SetAxis("Vertical", 1);
        bus.Run(0.3f);
        EngineHost.SetAxis("Vertical", 0);
        bus.car.transform.position = new Vector3(0, 0, 28);
        bus.Frame(0.02f);
        Assert.False(bus.hud.activeSelf || bus.radar.activeSelf || bus.car.activeSelf || bus.carScript.enabled);
        Assert.True(bus.car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(bus.levelCore.GetComponent<LevelClock>().pause);
        Assert.True(bus.finish.activeSelf && bus.busScene.activeSelf);
        Assert.Equal(kind == "delivery" ? "idle" : "walk", stop.GetComponent<BusPassenger>().people.GetComponent<Animator>().state);

        // With a touch held, docking lasts seconds / 0.02 frames: 100 for bus and ambulance, 240
        // for taxi and 60 for delivery. The comparison rounds to whole frames.
        EngineHost.touches.Add(new Touch { position = new Vector2(100, 1100) });
        int frames = 0;
        for (; !bus.car.activeSelf; frames++) bus.Frame(0.02f);
        Assert.Equal(seconds / 0.02f, frames, 0);
        // Afterwards everything is back: the body is at rest, the clock runs and the accelerator
        // reads 0. Only the taxi plays the door sound.
        Assert.True(bus.car.activeSelf && bus.carScript.enabled && bus.hud.activeSelf && bus.radar.activeSelf);
        Assert.Equal(Vector3.zero, bus.car.GetComponent<Rigidbody>().velocity);
        Assert.False(bus.levelCore.GetComponent<LevelClock>().pause);
        Assert.Equal(0f, HUD_Accelerate.GetPower());
        Assert.Equal(kind == "taxi", bus.sound.GetComponent<SoundClass>().carDoorClose.isPlaying);
        // Relies on Unity's bool test, which is false for destroyed objects. The stop is gone for
        // every kind but delivery, and only a delivery destroys its box.
        Assert.Equal(kind != "delivery", !stop);
        Assert.Equal(kind == "delivery", !stop.deliveryBox);
    }

    [Fact]
    public void Passenger_WavesThenWalksIn()
    {
        BusLevel bus = StartLevel();
        var passenger = bus.busStop.GetComponent<BusPassenger>();
        // The passenger appears between 0.18 s and 0.22 s, waving at local x 4.5.
        bus.Run(0.18f);
        Assert.Null(passenger.people);
        bus.Run(0.04f);
        Assert.Equal("wave", passenger.people.GetComponent<Animator>().state);
        Assert.Equal(4.5f, passenger.people.transform.localPosition.x);
        // Walking starts from the reset start position and covers 2 units in 1.6 s, from x 4.5
        // down to x 2.5.
        passenger.SetAnimationStartPosition();
        Assert.Equal("walk", passenger.people.GetComponent<Animator>().state);
        bus.Run(1.6f);
        Assert.Equal(2.5f, passenger.people.transform.localPosition.x, 4);
        // SetAnimation switches the animator to any state given by name.
        passenger.SetAnimation("sit");
        Assert.Equal("sit", passenger.people.GetComponent<Animator>().state);
    }

    [Fact]
    public void ScriptedTrigger_TheNamedCharacterRunsTheMessages()
    {
        var receiver = Named("Receiver").AddComponent<Receiver>();
        GameObject door = Named("Door"), key = Named("Key"), r = receiver.gameObject;
        var trigger = Named("Trigger").AddComponent<InteractiveCheckpoint>();
        // Only a collider on an object named Hero fires the trigger, so a Stranger leaves the door
        // active.
        trigger.characterName = "Hero";
        trigger.nextTargetObject = new[] { door, r, key, r, null, r };
        // The empty call name on Key sends nothing, and SetInventoryPosition arrives carrying Key,
        // the name of the object in the entry before it. Open sent to the null target adds
        // nothing, so the receiver holds three messages.
        trigger.nextTargetFuntcionName = new[] { "Deactive", "CrossFadeAnimation,jump", "", "SetInventoryPosition", "Open", "Open" };
        Frames(1);
        trigger.SendMessage("OnTriggerEnter", Named("Stranger").AddComponent<Collider>());
        Assert.True(door.activeSelf);
        trigger.SendMessage("OnTriggerEnter", Named("Hero").AddComponent<Collider>());
        Assert.False(door.activeSelf);
        Assert.Equal(new[] { "CrossFadeAnimation jump", "SetInventoryPosition Key", "Open" }, receiver.got);

        // Under a culture that writes 0,5, the debug trigger runs without anyone entering.
        // Sleep,0.5 still reads as half a second, holding Open back past 25 frames until it
        // arrives within two more.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var debug = Named("Debug").AddComponent<InteractiveCheckpoint>();
        debug.isDebug = true;
        debug.nextTargetObject = new[] { r, r };
        debug.nextTargetFuntcionName = new[] { "Sleep,0.5", "Open" };
        Frames(25);
        Assert.Equal(3, receiver.got.Count);
        Frames(2);
        Assert.Equal(4, receiver.got.Count);
    }

    [Fact]
    public void Hydrant_TurnOffStopsBothEmitters()
    {
        GameObject water = Named("Hydrant");
        var hydrant = water.AddComponent<Hydrant>();
        hydrant.emiter = water.AddComponent<ParticleEmitter>();
        hydrant.emiter2 = water.AddComponent<ParticleSystem>();
        // TurnOff is sent as a message and checked on both the legacy ParticleEmitter and the
        // ParticleSystem.
        water.SendMessage("TurnOff");
        Assert.False(hydrant.emiter.emit || hydrant.emiter2.enableEmission);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CargoConnect_ANewPlayerTakesOverAtTheGhost(bool withPlayerCar)
    {
        BusLevel bus = StartLevel();
        // In the true case the car prefab gets a PlayerCar child. The finish and camera targets
        // must then be that child instead of the player object itself.
        if (withPlayerCar) BusLevel.Create("PlayerCar", bus.carPrefab);
        GameObject ghost = Named("Ghost");
        ghost.transform.position = new Vector3(5, 0, 40);
        // ChangePlayer moves the new player onto the ghost, disables the old car script and parks
        // the old car, frozen, at y -50.
        LevelCore.ChangePlayer(ghost);
        GameObject player = bus.levelCore.player;
        Transform target = (withPlayerCar ? LevelCore.getChildGameObject(player, "PlayerCar") : player).transform;
        Assert.Equal(ghost.transform.position, player.transform.position);
        Assert.False(bus.carScript.enabled);
        Assert.Equal(-50f, bus.car.transform.position.y);
        Assert.True(bus.car.GetComponent<Rigidbody>().isKinematic);
        Assert.Same(target.gameObject, bus.finish.GetComponent<MetaPoint>().car);
        Assert.Same(target, bus.cameraObject.GetComponent<SmoothFollow>().target);
        Assert.Same(target, bus.cameraObject.GetComponent<ZoomCam>().target);
        Assert.Same(target, bus.cameraObject.GetComponent<TopCamera>().target);
        Assert.True(bus.sound.GetComponent<SoundClass>().connect.isPlaying);
    }

    [Fact]
    public void TruckTop_OpensOneStepAPhysicsStep()
    {
        BusLevel bus = StartLevel();
        // After 0.2 s the hinge's lower limit has reached -12, and by 1.4 s it has reached -50.
        LevelCore.OpenCloseTop();
        bus.Run(0.2f);
        Assert.Equal(-12f, bus.top.GetComponent<HingeJoint>().limits.min);
        bus.Run(1.2f);
        Assert.Equal(-50f, bus.top.GetComponent<HingeJoint>().limits.min);
    }

    [Fact]
    public void ConveyorView_SwitchesTheEnabledCamera()
    {
        // The conveyor camera is created disabled before the level starts. Switching to it makes
        // it Camera.main, and switching back restores the level camera and disables the conveyor
        // camera again.
        var conveyor = BusLevel.Create("ConveyorCamera", Named("Conveyor")).AddComponent<Camera>();
        conveyor.enabled = false;
        BusLevel bus = StartLevel();
        LevelCore.ActiveConveyorCamera();
        Assert.Same(conveyor, Camera.main);
        LevelCore.ActiveTruckCamera();
        Assert.Same(bus.levelCore.camera, Camera.main);
        Assert.False(conveyor.enabled);
    }

    [Fact]
    public void CarBlock_ZeroesTheCarAndIgnoresInputUntilUnlocked()
    {
        BusLevel bus = StartLevel();
        EngineHost.SetAxis("Vertical", 1);
        bus.Run(0.5f);
        // Gives the body a spin and the wheels a brake, so BlockCar has something to zero.
        bus.car.GetComponent<Rigidbody>().angularVelocity = Vector3.up;
        foreach (WheelCollider wheel in Wheels(bus)) wheel.brakeTorque = 60;
        bus.carScript.BlockCar();
        // Full reverse after blocking is ignored: torques stay 0 and velocity plus angular
        // velocity sum to zero.
        EngineHost.SetAxis("Vertical", -1);
        bus.Frame(0.02f);
        Assert.All(Wheels(bus), w => Assert.Equal((0f, 0f), (w.motorTorque, w.brakeTorque)));
        Assert.Equal(Vector3.zero, bus.car.GetComponent<Rigidbody>().velocity + bus.car.GetComponent<Rigidbody>().angularVelocity);
        // The reverse axis is still set, so the first frame after unlocking brakes at 60 again, as
        // in the driving test.
        bus.carScript.UnlockCar();
        bus.Frame(0.02f);
        Assert.All(Wheels(bus), w => Assert.Equal(60f, w.brakeTorque));
    }
}
