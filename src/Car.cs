/*
 * Drives a four-wheeled vehicle from keyboard axes or on-screen HUD controls, writing motor, brake
 * and steering values into its WheelColliders every frame. Update turns input into Vertical and
 * Horizontal. A negative Vertical brakes all four wheels, and any other value drives them with
 * torque scaled by the shared GEAR_ID. Touching or entering objects outside a fixed name list
 * reports a failed level through LevelCore. A hinged top part opens or closes as FixedUpdate moves
 * its limit toward a target, and BlockCar, Pause and resetRingbody stop or restore the body.
 */
using UnityEngine;
using UnityEngine.UI;

public class Car : MonoBehaviour
{
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider BackLeftWheel;
    public WheelCollider BackRightWheel;
    /// <summary>
    /// Indexed by CurrentGear in Update, so it must hold at least CurrentGear + 1 entries or Update
    /// throws.
    /// </summary>
    public float[] GearRatio;
    public int CurrentGear = 0;
    public float EngineTorque = 600.0f;
    public float MaxEngineRPM = 3000.0f;
    public float MinEngineRPM = 1000.0f;
    private float EngineRPM = 0.0f;

    public Vector3 startPosition;
    public Vector3 startRotation;

    public float Vertical;
    public float Horizontal;

    private float VerticalSpeed = 0.0f;
    private float HorizontalSpeed = 0.0f;

    public Texture2D button;

    private float touchX;
    private float touchY;

    private bool block = false;

    /// <summary>
    /// Static, so every Car shares one direction multiplier; a negative value flips the sign of the
    /// drive torque in Update.
    /// </summary>
    public static int GEAR_ID = 1;

    private bool keybord = true;
    public GameObject topGameObject;//топ от танка

    /// <summary>
    /// Replaced by resetRingbody; FixedUpdate writes limits into whichever joint this field holds.
    /// </summary>
    private HingeJoint hingeJoint;
    /// <summary>
    /// JointLimits is a struct, so this is a working copy; changes reach the joint only when it is
    /// assigned back to hingeJoint.limits.
    /// </summary>
    private JointLimits limits;

    /// <summary>
    /// Value in degrees that FixedUpdate moves limits.min toward; CloseTop sets -2 and OpenTop sets
    /// -50.
    /// </summary>
    public float topJointTarget = -2;

    public float motorTorque;
    public float brakeTorque;


    private Vector3 savedVelocity;
    private Vector3 savedAngularVelocity;

    public HingeJoint topJoint;

    // Use this for initialization
    void Start()
    {
        Debug.Log("test");
        // Overrides any inspector value, so full input gives 30 drive torque per wheel and 60
        // brake torque.
        EngineTorque = 30.0f;
        // Looked up by scene name; if no object has that name, Find returns null and GetComponent
        // throws here.
        BackLeftWheel = GameObject.Find("BackleftWheelCollider").GetComponent<WheelCollider>();

        BackRightWheel = GameObject.Find("BackRightWheelCollider").GetComponent<WheelCollider>();

        startPosition = gameObject.transform.position;
        startRotation = gameObject.transform.eulerAngles;
        LevelCore.SetCheckPoint(startPosition, startRotation);//save car start position
        hingeJoint = topGameObject.GetComponent<HingeJoint>();
        limits = hingeJoint.limits;
        // Moves the centre of mass 1.5 units below the body origin, which makes the body harder to
        // tip over.
        GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -1.5f, 0);
    }

    void OnGUI()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // While BlockCar is in effect, no input is read and the wheels keep the zeroed torques
        // that BlockCar set.
        if (block) return;

        // Cleared each frame, so a zone counts only while a touch is in it; with several touches
        // the last matching one wins.
        VerticalSpeed = 0.0f;
        HorizontalSpeed = 0.0f;
        int num = Input.touchCount;
        for (int i = 0; i < num; i++) //for Android test
        {
            Touch touch = Input.GetTouch(i);
            touchX = touch.position.x;
            touchY = touch.position.y;
            // inRect checks only x, so each 200-pixel zone is a full-height column: the two
            // leftmost columns are forward and back, and the two rightmost steer left and right.
            if (inRect(touch.position.x, touch.position.y, new Rect(0, Screen.height - 200, 200, 200)))
            {
                VerticalSpeed = 1.0f;
            }
            if (inRect(touch.position.x, touch.position.y, new Rect(200, Screen.height - 200, 200, 200)))
            {
                VerticalSpeed = -1.0f;
            }

            if (inRect(touch.position.x, touch.position.y, new Rect(Screen.width - 400, Screen.height - 200, 200, 200)))
            {
                HorizontalSpeed = -1.0f;
            }
            if (inRect(touch.position.x, touch.position.y, new Rect(Screen.width - 200, Screen.height - 200, 200, 200)))
            {
                HorizontalSpeed = 1.0f;
            }
        }

        //Make Wheel Collider Touch or keys
        if (VerticalSpeed != 0.0f)
        {
            if (VerticalSpeed > 0.0f)
            {
                // Set above 1 and clamped straight back to 1, so a forward touch jumps to full
                // throttle at once; a reverse touch leaves Vertical unchanged.
                Vertical = 1.1f; //this for one touch to 100%
                if (Vertical > 1.0f) Vertical = 1.0f;
                if (Vertical < 0.1f) Vertical = 0.1f;
            }
        }
        else
        {
            // Without forward input the value decays by 35% per frame, e.g. 1.0, 0.65, 0.42.
            Vertical *= 0.65f;
        }


        if (HorizontalSpeed != 0.0f)
        {
            if (HorizontalSpeed > 0.0f)
            {
                // Steering right builds slowly, taking 67 frames from 0 to 1, while steering left
                // moves 0.25 per frame; both are clamped to -1..1.
                Horizontal += 0.015f;
            }
            if (HorizontalSpeed < 0.0f)
            {
                Horizontal -= 0.25f;//Horizontal test for Androids
            }

            if (Horizontal > 1.0f)
            {
                Horizontal = 1.0f;
            }
            if (Horizontal < -1.0f)
            {
                Horizontal = -1.0f;
            }
        }
        else
        {
            Horizontal *= 0.65f;
        }



        // Both branches below assign Vertical and Horizontal again, so on either platform these
        // values come from the axes or the HUD rather than from the touch zones above.
        if (Application.platform != RuntimePlatform.Android)
        {
            //Testing on PC
            Vertical = Input.GetAxis("Vertical");
            Horizontal = Input.GetAxis("Horizontal");
            if (HUD_SteerWheel.GetAngle() != 0)
            {
                Horizontal = HUD_SteerWheel.GetAngle();
            }

            if (Vertical != 0)//only first move
            {
                // Runs on every frame where Vertical is non-zero, braking included.
                LevelCore.StartClock();
            }
        }
        else
        {
            Horizontal = HUD_SteerWheel.GetAngle();

            Vertical = HUD_Accelerate.GetPower();


            // Any brake pressure overrides the accelerator with full braking.
            if (HUD_Brake.GetPower() > 0)
            {
                Vertical = -1f;
            }
        }

        if (Vertical < 0)
        {
            TractorLights.SetBlend(0.8f);
        }
        else
        {
            TractorLights.SetBlend(0);
        }

        //Drag is speed limit
        GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude / 250;

        // Average front wheel rpm times the current gear ratio, e.g. 200 and 220 rpm in a 3.0 gear
        // give 630.
        EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * GearRatio[CurrentGear];

        float torque_new = EngineTorque;
        // Braking uses twice the drive torque on all four wheels.
        float brakeForce_new = EngineTorque * 2.0f;

        // The brake branch zeroes motor torque and the drive branch zeroes brake torque, so no
        // wheel keeps a stale value from the other mode.
        if (Vertical < 0)
        {
            FrontRightWheel.motorTorque = 0.0f;
            FrontLeftWheel.motorTorque = 0.0f;
            FrontLeftWheel.brakeTorque = brakeForce_new;
            FrontRightWheel.brakeTorque = brakeForce_new;
            BackLeftWheel.motorTorque = 0.0f;
            BackRightWheel.motorTorque = 0.0f;
            BackLeftWheel.brakeTorque = brakeForce_new;
            BackRightWheel.brakeTorque = brakeForce_new;
        }
        else
        {

            // All four wheels are driven equally, e.g. Vertical 0.5 with GEAR_ID 1 gives 15 per
            // wheel.
            FrontRightWheel.motorTorque = torque_new * Vertical * GEAR_ID;
            FrontLeftWheel.motorTorque = torque_new * Vertical * GEAR_ID;
            BackLeftWheel.motorTorque = torque_new * Vertical * GEAR_ID;
            BackRightWheel.motorTorque = torque_new * Vertical * GEAR_ID;
            // In reverse the torque is cut by 10%, e.g. full throttle with GEAR_ID -1 gives -30,
            // then -27.
            if (GEAR_ID < 0)   //revers speed slow
            {
                FrontRightWheel.motorTorque = FrontRightWheel.motorTorque * 0.9f;
                FrontLeftWheel.motorTorque = FrontLeftWheel.motorTorque * 0.9f;
                BackLeftWheel.motorTorque = BackLeftWheel.motorTorque * 0.9f;
                BackRightWheel.motorTorque = BackRightWheel.motorTorque * 0.9f;
            }




            FrontLeftWheel.brakeTorque = 0f;
            FrontRightWheel.brakeTorque = 0f;
            BackLeftWheel.brakeTorque = 0f;
            BackRightWheel.brakeTorque = 0f;
        }


        motorTorque = FrontLeftWheel.motorTorque;
        brakeTorque = FrontLeftWheel.brakeTorque;

        // Only the front wheels steer, up to 25 degrees either way.
        FrontLeftWheel.steerAngle = 25 * Horizontal;
        FrontRightWheel.steerAngle = 25 * Horizontal;
    }

    void OnCollisionEnter(Collision collision)
    {
        Debug.Log("collision.gameObject.name " + collision.gameObject.name);

        // Hitting any object whose name is not listed fails the level and reports the first
        // contact point.
        if (collision.gameObject.name != "spot" && collision.gameObject.name != "Pine_trunks" && collision.gameObject.name != "Barrel" && collision.gameObject.name != "Crate" && collision.gameObject.name != "Hay-bale" && collision.gameObject.name != "Floor" && collision.gameObject.name != "Flat Stones" && collision.gameObject.name != "GhostTractor+Wagon" && collision.gameObject.name != "GhostTractor+Wagon+Pine" && collision.gameObject.name != "GhostTractor+Wagon+Barrel" && collision.gameObject.name != "GhostTractor+Wagon+Create" && collision.gameObject.name != "GhostTractor+Wagon+Hay")
        {
            LevelCore.ShowFailedLevel(collision.contacts[0].point);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Uses the same exemptions as collisions plus CheckPoint, so passing a checkpoint does not
        // fail; Vector3.zero is reported instead of a contact point.
        if (other.gameObject.name != "spot" && other.gameObject.name != "Pine_trunks" && other.gameObject.name != "Barrel" && other.gameObject.name != "Crate" && other.gameObject.name != "Hay-bale" && other.gameObject.name != "Floor" && other.gameObject.name != "Flat Stones" && other.gameObject.name != "GhostTractor+Wagon" && other.gameObject.name != "GhostTractor+Wagon+Pine" && other.gameObject.name != "GhostTractor+Wagon+Barrel" && other.gameObject.name != "GhostTractor+Wagon+Create" && other.gameObject.name != "GhostTractor+Wagon+Hay" && other.gameObject.name != "CheckPoint")
        {
            LevelCore.ShowFailedLevel(Vector3.zero);
        }
    }

    private void reset()
    {
        HUD_EndLevel.SHOW_FALSE();
        transform.position = startPosition;
        transform.eulerAngles = startRotation;
        resetRingbody();
    }

    /// <summary>
    /// Stops the body and rebuilds the top's hinge from scratch at a fixed local pose, then sets
    /// the closed target.
    /// </summary>
    public void resetRingbody()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Destroy(topGameObject.GetComponent<HingeJoint>()); //reset_top

        topGameObject.transform.localPosition = new Vector3(-0.003940199f, -0.4872632f, 0.1446801f);

        topGameObject.transform.localEulerAngles = new Vector3(0, 358.44f, 0);
        topGameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        topGameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        hingeJoint = topGameObject.AddComponent<HingeJoint>();
        hingeJoint.connectedBody = gameObject.GetComponent<Rigidbody>();

        hingeJoint.anchor = new Vector3(0, 0.63f, -0.8f);
        hingeJoint.connectedAnchor = new Vector3(0, 0.4282104f, -0.837087f);
        hingeJoint.useLimits = true;
        // Refreshed from the new joint, so FixedUpdate ramps from -2 and not from the old joint's
        // limit.
        limits = hingeJoint.limits;
        limits.min = -2;
        limits.max = -50;
        hingeJoint.limits = limits;

        CloseTop();
    }

    /// <summary>
    /// The block flag keeps Update from overwriting these zeroed torques.
    /// </summary>
    public void BlockCar()
    {
        block = true;
        FrontLeftWheel.brakeTorque = 0;
        FrontRightWheel.brakeTorque = 0;
        BackLeftWheel.brakeTorque = 0;
        BackRightWheel.brakeTorque = 0;
        FrontLeftWheel.motorTorque = 0;
        FrontRightWheel.motorTorque = 0;
        BackLeftWheel.motorTorque = 0;
        BackRightWheel.motorTorque = 0;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    public void UnlockCar()
    {
        block = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// Returns true when px lies strictly between the rect's left and right edges; py is not
    /// consulted.
    /// </summary>
    private bool inRect(float px, float py, Rect rec)
    {
        if (px < rec.x + rec.width && px > rec.x)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Velocities are saved before the body turns kinematic, because a kinematic body stops
    /// responding to physics.
    /// </summary>
    public void Pause()
    {
        savedVelocity = GetComponent<Rigidbody>().velocity;
        savedAngularVelocity = GetComponent<Rigidbody>().angularVelocity;
        GetComponent<Rigidbody>().isKinematic = true;
    }

    public void Resume()
    {
        // isKinematic must be cleared first, because forces added to a kinematic body have no
        // effect; VelocityChange then adds the saved velocities at once, ignoring mass.
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().AddForce(savedVelocity, ForceMode.VelocityChange);
        GetComponent<Rigidbody>().AddTorque(savedAngularVelocity, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Always opens the top.
    /// </summary>
    public void OpenCloseTop()
    {
        OpenTop();
    }

    private void OpenTop()
    {
        topJointTarget = -50;
    }

    private void CloseTop()
    {
        topJointTarget = -2;
    }

    /// <summary>
    /// Moves limits.min one degree per physics step toward topJointTarget; opening from -2 to -50
    /// takes 48 steps.
    /// </summary>
    void FixedUpdate()
    {
        if (limits.min != topJointTarget)
        {
            if (limits.min < topJointTarget)
            {
                limits.min++;
                // The minimum is never raised above -2, the closed position.
                if (limits.min > -2)
                {
                    limits.min = -2;
                }
            }
            else
            {
                limits.min--;
            }
            hingeJoint.limits = limits;
        }
    }
}
