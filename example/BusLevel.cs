// The host's part for one bus level: the objects that its scene would hold, built in code, and the physics that moves the
// car and sends the trigger messages (the engine stand-in has neither a scene loader nor physics).
using System;
using UnityEngine;

public class BusLevel
{
    public readonly GameObject level, hud, car, top, door, mesh, cameraObject, sound, radar, busStop, busScene, finish, respawn, person, carPrefab;
    public readonly LevelCore levelCore;
    public readonly Car carScript;
    public readonly Compass compass;
    /// <summary>
    /// True while the car was within 2 units of the respawn point on the last frame, so the trigger
    /// messages go out once per entry, not on every frame inside.
    /// </summary>
    bool inRespawn;

    /// <summary>
    /// Without a parent the object stays at the root. The position is local, so z is measured from
    /// the parent. With active false, the object starts inactive.
    /// </summary>
    public static GameObject Create(string name, GameObject parent = null, float z = 0, bool active = true)
    {
        var g = new GameObject { name = name };
        if (parent) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(0, 0, z);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Creates a child object with the given name under parent and returns the new T on it.
    /// </summary>
    static T Add<T>(GameObject parent, string name) where T : Component => Create(name, parent).AddComponent<T>();

    public BusLevel()
    {
        level = Create("Level");
        GameObject core = Create("LevelCore", level);
        levelCore = core.AddComponent<LevelCore>();
        level.AddComponent<BusCore>();

        hud = Create("HUD");
        hud.AddComponent<HUD_EndLevel>();
        hud.AddComponent<HUD_Failed>();
        hud.AddComponent<HUD_Pause>();
        hud.AddComponent<HUD_SettingsMenu>();
        hud.AddComponent<HUD_Clock>();
        hud.AddComponent<HUD_HealthBar>();
        Add<HUD_SteerWheel>(hud, "SteerWheel").wheelRect = new Rect(1520, 800, 400, 400);
        Add<HUD_Accelerate>(hud, "Accelerate").pedalRect = new Rect(0, 1000, 200, 200);
        Add<HUD_Brake>(hud, "Brake").brakeRect = new Rect(200, 1000, 200, 200);
        Add<HUD_CamSwitch>(hud, "CamSwitch");
        Add<HUD_Gearbox>(hud, "Gearbox").gearRect = new Rect(400, 1000, 200, 200);

        // The car is built first because the camera, the stop and the finish take references to
        // it; its top, door and mesh parts come back through out parameters.
        car = BuildCar(out top, out door, out mesh);
        carScript = car.GetComponent<Car>();
        // In BuildCar only the BrakeLights child gets a Renderer, so it is the one light.
        car.AddComponent<TractorLights>().lights = new[] { car.GetComponentInChildren<Renderer>() };
        // A second, identical car whose parts are discarded; it becomes the level core's player
        // prefab.
        carPrefab = BuildCar(out _, out _, out _);
        EngineHost.Prefab(carPrefab);

        cameraObject = Create("Camera", null, -10);
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<SmoothFollow>().target = car.transform;
        // Both alternate cameras start disabled and have no target, so SmoothFollow alone moves
        // the camera.
        cameraObject.AddComponent<ZoomCam>().enabled = false;
        cameraObject.AddComponent<TopCamera>().enabled = false;

        sound = Create("Sound");
        SoundClass sounds = sound.AddComponent<SoundClass>();
        sounds.engine = sound.AddComponent<AudioSource>();
        sounds.carSiren = sound.AddComponent<AudioSource>();
        sounds.crash = sound.AddComponent<AudioSource>();
        sounds.connect = sound.AddComponent<AudioSource>();
        sounds.carDoorClose = sound.AddComponent<AudioSource>();

        person = Create("Person", null, 0, false);
        person.AddComponent<Animator>();
        EngineHost.Prefab(person);
        // With person as its only entry, PeoplesResource.getRandomPrefab can only return it.
        Create("People").AddComponent<PeoplesResource>().peoples = new[] { person };

        radar = Create("Radar");
        busStop = Create("BusStop", null, 30);
        finish = Create("Finish", null, 60, false);
        compass = Create("Compass").AddComponent<Compass>();
        // Index 0 is the stop at z 30 and index 1 the finish at z 60; the first SetNextWeyPoint
        // call activates the finish, which starts inactive.
        compass.wayPoints = new[] { busStop, finish };
        busScene = Create("BusScene", busStop, 0, false);
        CheckPointPlus stop = busStop.AddComponent<CheckPointPlus>();
        stop.isBus = true;
        stop.car = car;
        stop.compass = compass;
        stop.tube = Create("Tube", busStop);
        stop.tube.AddComponent<Renderer>();
        stop.hud = hud;
        stop.radar = radar;
        stop.busScene = busScene;
        stop.taxiDoor = door;
        busStop.AddComponent<BusPassenger>();
        finish.AddComponent<MetaPoint>().car = car;

        // The respawn point sits at z 15, between the start and the stop.
        respawn = Create("CheckPoint", null, 15);
        respawn.AddComponent<Renderer>();
        respawn.AddComponent<Collider>();
        respawn.AddComponent<CheckPoint>();

        // The level core is wired last, once every object it refers to exists.
        levelCore.player = car;
        levelCore.playerPrefab = carPrefab;
        levelCore.camera = cameraObject.GetComponent<Camera>();
        levelCore.metaObject = finish;
        levelCore.HUD = hud;
        levelCore.idleSound = sound.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Only the two front wheel colliders are handed to Car; the back pair exists only as children.
    /// </summary>
    static GameObject BuildCar(out GameObject top, out GameObject door, out GameObject mesh)
    {
        GameObject car = Create("Car");
        car.AddComponent<Rigidbody>();
        Car script = car.AddComponent<Car>();
        script.FrontLeftWheel = Add<WheelCollider>(car, "FrontLeftWheelCollider");
        script.FrontRightWheel = Add<WheelCollider>(car, "FrontRightWheelCollider");
        Add<WheelCollider>(car, "BackleftWheelCollider");
        Add<WheelCollider>(car, "BackRightWheelCollider");
        script.GearRatio = new[] { 4.31f, 2.71f, 1.88f };
        top = Create("Top", car);
        top.AddComponent<Rigidbody>();
        top.AddComponent<HingeJoint>().limits = new JointLimits { min = -2, max = -50 };
        script.topGameObject = top;
        door = Create("Door", car);
        mesh = Create("Mesh_001", car);
        mesh.AddComponent<Collider>();
        Add<Renderer>(car, "BrakeLights");
        return car;
    }

    // The car moves as physics would, from the wheels' torque: the motor speeds it up, the brakes slow it to a stop, and
    // the steering turns it; entering the respawn point sends both trigger messages. Then one frame of the engine.
    public void Frame(float deltaTime)
    {
        var body = car.GetComponent<Rigidbody>();
        WheelCollider wheel = carScript.FrontLeftWheel;
        if (car.activeSelf && !body.isKinematic)
        {
            // Speed is the forward part of the velocity; any sideways part is dropped when the
            // velocity is rebuilt below.
            float speed = Vector3.Dot(body.velocity, car.transform.forward);
            // Braking takes 12 × deltaTime off the size of the speed, keeping its sign and
            // stopping at zero: 5 at 0.02 s becomes 4.76, and 0.1 becomes 0 rather than reversing.
            // Otherwise a motor torque equal to EngineTorque adds 6 units/s², which is 0.12 per
            // 0.02 s frame.
            if (wheel.brakeTorque > 0) speed = Math.Sign(speed) * Math.Max(0, Math.Abs(speed) - 12 * deltaTime);
            else speed += wheel.motorTorque / carScript.EngineTorque * 6 * deltaTime;
            // The turn in degrees grows with speed, so a car at rest does not turn: steerAngle 10
            // at speed 5 over 0.02 s turns 0.1 degree.
            car.transform.Rotate(0, wheel.steerAngle * speed * deltaTime * 0.1f, 0);
            body.velocity = car.transform.forward * speed;
            // The position is moved here by hand, since the Rigidbody only holds velocity as data
            // and moves nothing by itself.
            car.transform.position += body.velocity * deltaTime;
        }
        bool inside = Vector3.Distance(car.transform.position, respawn.transform.position) < 2;
        if (inside && !inRespawn)
        {
            // Each side gets the other's collider, as a trigger contact would deliver it to both.
            respawn.SendMessage("OnTriggerEnter", mesh.GetComponent<Collider>());
            car.SendMessage("OnTriggerEnter", respawn.GetComponent<Collider>());
        }
        inRespawn = inside;
        // The engine frame runs after the move, so its scripts see this frame's position.
        EngineHost.Frame(deltaTime);
    }

    public void Run(float seconds, float deltaTime = 0.02f)
    {
        // Frames run round(seconds / deltaTime) times: 0.5 s at 0.02 s gives 25 frames.
        for (int i = 0; i < Math.Round(seconds / deltaTime); i++) Frame(deltaTime);
    }
}
