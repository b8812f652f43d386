/*
 * A waypoint marker with a spinning tube that reacts when the car comes within 3 units. Taxi,
 * delivery, bus and ambulance stops hide the car and HUD, pause the level clock and play a scene,
 * then restore everything from a timed coroutine. A plain checkpoint instead needs the car to stay
 * in range for delayTarget physics steps. It then fires the scripted commands in nextTargetObject
 * and nextTargetFuntcionName or advances the compass, and removes itself. A Sleep command pauses
 * the script and keeps the object alive until the rest has run.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class CheckPointPlus : MonoBehaviour
{
    /// <summary>
    /// Used both as the tube's spin in degrees per second and as the door's swing in degrees.
    /// </summary>
    private const float speed = 90;
    public GameObject constObject;

    public Compass compass;
    public GameObject car;
    public GameObject tube;
    public float distance;

    /// <summary>
    /// Parallel to nextTargetFuntcionName; each command string applies to the object at the same
    /// index.
    /// </summary>
    public GameObject[] nextTargetObject;

    /// <summary>
    /// Each entry is a command name, optionally followed by a comma and an argument, e.g.
    /// "PlayAnimation,open" or "Sleep,1.5".
    /// </summary>
    public string[] nextTargetFuntcionName;
    private float delay = 0;
    public float delayTarget = 20;
    public bool isDebug = false;

    public bool isAnimationActive = true;

    public GameObject hud;
    public GameObject radar;


    public bool isTaxi = false;
    private bool taxiInDock = false;
    public GameObject taxiScene;
    public GameObject taxiDoor;

    public bool isDelivery = false;
    private bool deliveryInDock = false;
    public GameObject deliveryScene;
    public GameObject deliveryBox;

    public bool isBus = false;
    private bool busInDock = false;
    public GameObject busScene;

    public bool isAmbulance = false;
    private bool ambulanceInDock = false;
    public GameObject ambulanceScene;

    /// <summary>
    /// Index where SendMessages resumes after a Sleep command.
    /// </summary>
    private int lastId = 0;
    private float sleepTime = 0;
    private bool sleeping = false;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Init());
        if (isDebug)
        {
            // In debug mode the script runs at once, without waiting for the car.
            SendMessages();
        }
    }

    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        if (constObject)
        {
            // Requires constObject to have a parent; the object is moved up one level in the
            // hierarchy.
            constObject.transform.parent = constObject.transform.parent.parent;//need a little delay to correct save the start position
        }

        if (isDelivery)
        {
            deliveryBox.SetActive(true);
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (isAnimationActive)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the tube turns 90
            // degrees per second.
            tube.transform.Rotate(0, speed * Time.deltaTime, 0);
        }
        if (!car)
        {
            return;
        }
        distance = Vector3.Distance(transform.position, car.transform.position);
        // The type flags are checked in order, so taxi wins if several are set.
        if (distance < 3)
        {

            if (isTaxi)
            {
                Taxi();
            }
            else if (isDelivery)
            {
                Delivery();
            }
            else if (isBus)
            {
                Bus();
            }
            else if (isAmbulance)
            {
                Ambulance();
            }
            else
            {
                // Counts physics steps, not seconds: with a 0.02 s fixed step, delayTarget 20 is
                // 0.4 s.
                delay++;
                if (delay > delayTarget)
                {
                    HUD_HealthBar.Active();
                    if (nextTargetObject.Length > 0)
                    {
                        SendMessages();
                    }
                    else
                    {
                        compass.SetNextWeyPoint();
                    }
                    // A pending Sleep needs this object alive for its coroutine, so only the
                    // component is disabled; this stops FixedUpdate but not running coroutines.
                    if (sleeping)
                    {
                        enabled = false; //Sleep destroys the point after the last message
                    }
                    else
                    {
                        Destroy(gameObject); //for more tubes
                        Destroy(this); //for more tubes
                    }

                    HUD_CheckPointBar.Hide();
                }
                else
                {
                    // Progress is shown as a fraction, e.g. 10 of 20 steps gives 0.5.
                    HUD_CheckPointBar.SetValue(delay / delayTarget);
                    HUD_CheckPointBar.Show();
                }
            }
        }
        else
        {
            HUD_CheckPointBar.Hide();
            // Leaving range restarts the count, so the car must stay inside without a break.
            delay = 0;
        }
    }

    private void AddExtraFeature()
    {
    }

    private void SendMessages()
    {
        var length = nextTargetObject.Length;
        // Starts at lastId so that a run resumed after Sleep skips commands already done; null
        // objects are skipped along with their commands.
        for (var i = lastId; i < length; i++)
        {
            if (nextTargetObject[i])
            {
                string[] functionData = nextTargetFuntcionName[i].Split(',');
                var functionName = functionData[0];
                Debug.Log("functionName :" + functionName + ";");
                if (functionName == "Active")
                {
                    nextTargetObject[i].SetActive(true);
                }
                else if (functionName == "Deactive")
                {
                    nextTargetObject[i].SetActive(false);
                }
                else if (functionName == "PlayAnimation")
                {
                    string animationName = functionData[1];
                    nextTargetObject[i].SendMessage("PlayAnimation", animationName);
                }
                else if (functionName == "Sleep")
                {
                    lastId = i + 1;
                    sleeping = true;
                    // Parsed with the invariant culture, so the seconds always use a dot as the
                    // decimal separator, whatever the device locale.
                    sleepTime = float.Parse(nextTargetFuntcionName[i].Split(',')[1], CultureInfo.InvariantCulture);
                    Debug.Log("sleepTime " + sleepTime);
                    StartCoroutine(Sleep());
                    // Stops here, and Sleep calls SendMessages again after the wait; e.g.
                    // "Active", "Sleep,2", "Deactive" activates the first object, waits 2 s, then
                    // deactivates the third.
                    break;
                }
                else
                {
                    // The whole entry, not just its first token, is sent as the message name.
                    nextTargetObject[i].SendMessage(nextTargetFuntcionName[i]);
                }
            }
        }
    }

    private IEnumerator Sleep()
    {
        yield return new WaitForSeconds(sleepTime);
        sleeping = false;
        SendMessages();
        // Destroys the object only when no further Sleep has started and the plain-checkpoint
        // branch has already disabled the component.
        if (!sleeping && !enabled)
        {
            Destroy(gameObject);
        }
    }

    private void Taxi()
    {
        // The dock flag makes the stop run once, even though FixedUpdate calls this every step
        // while the car is in range.
        if (!taxiInDock)
        {
            hud.SetActive(false);
            radar.SetActive(false);
            taxiInDock = true;
            // The car is stopped and made kinematic before it is deactivated; the return coroutine
            // runs on this object, so deactivating the car does not stop it.
            car.GetComponent<Car>().enabled = false;
            car.GetComponent<Rigidbody>().isKinematic = true;
            tube.GetComponent<Renderer>().enabled = false;
            taxiScene.SetActive(true);
            compass.SetNextWeyPoint();
            HUD_CheckPointBar.Hide();
            GetComponent<BusPassenger>().SetAnimationStartPosition();
            StartCoroutine(TaxiReturn());
            OpenDoor();
            LevelCore.PauseClock();
            car.SetActive(false);
        }
    }

    private IEnumerator TaxiReturn()
    {
        // Waits 4.8 s in all: the door-closing tween runs from 4.2 s to 4.7 s, and the door sound
        // plays at 4.6 s.
        yield return new WaitForSeconds(4.6f);
        SoundClass.PlayCarDoorClose();
        yield return new WaitForSeconds(0.2f);
        car.GetComponent<Car>().enabled = true;
        car.GetComponent<Rigidbody>().isKinematic = false;
        HUD_Accelerate.Reset();
        car.SetActive(true);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        // Destroy takes effect after the current frame, so the HUD, radar and clock lines below
        // still run.
        Destroy(gameObject); //for more tubes
        Destroy(this); //for more tubes
        hud.SetActive(true);
        radar.SetActive(true);
        LevelCore.ReturnClock();
    }

    private void OpenDoor()
    {
        // Opens the door from 0.2 s to 1.7 s, and the second tween closes it from 4.2 s to 4.7 s;
        // both feed updateNewValue.
        Hashtable args = iTween.Hash("from", 0.0f, "to", 1.0f, "time", 1.5f, "delay", 0.2f, "easeType", iTween.EaseType.easeInQuad, "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");

        iTween.ValueTo(gameObject, args);

        Hashtable args2 = iTween.Hash("from", 1.0f, "to", 0.0f, "time", 0.5f, "delay", 4.2f, "easeType", iTween.EaseType.easeInQuad, "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");

        iTween.ValueTo(gameObject, args2);
    }

    void TweenMoveFinished()
    {
    }

    public void updateNewValue(float newValue)
    {
        // Maps 0 to a yaw of 270 and 1 to 180, a 90-degree swing.
        taxiDoor.transform.localEulerAngles = new Vector3(270, 270 - speed * newValue, 0);
    }

    private void Delivery()
    {
        if (!deliveryInDock)
        {
            hud.SetActive(false);
            radar.SetActive(false);
            deliveryInDock = true;
            car.GetComponent<Car>().enabled = false;
            car.GetComponent<Rigidbody>().isKinematic = true;
            tube.GetComponent<Renderer>().enabled = false;
            deliveryScene.SetActive(true);
            compass.SetNextWeyPoint();
            HUD_CheckPointBar.Hide();
            GetComponent<BusPassenger>().SetAnimation("idle");

            StartCoroutine(DeliveryReturn());
            LevelCore.PauseClock();
            car.SetActive(false);
        }
    }

    private IEnumerator DeliveryReturn()
    {
        // The box is removed 0.5 s in and the car returns 0.7 s later; this checkpoint stays, and
        // deliveryInDock keeps the stop from repeating.
        yield return new WaitForSeconds(0.5f);
        Destroy(deliveryBox);
        yield return new WaitForSeconds(0.7f);
        car.GetComponent<Car>().enabled = true;
        car.GetComponent<Rigidbody>().isKinematic = false;
        HUD_Accelerate.Reset();
        car.SetActive(true);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Destroy(deliveryScene);
        hud.SetActive(true);
        radar.SetActive(true);
        LevelCore.ReturnClock();
    }

    private void Bus()
    {
        if (!busInDock)
        {
            hud.SetActive(false);
            radar.SetActive(false);
            busInDock = true;
            car.GetComponent<Car>().enabled = false;
            car.GetComponent<Rigidbody>().isKinematic = true;
            tube.GetComponent<Renderer>().enabled = false;
            busScene.SetActive(true);
            compass.SetNextWeyPoint();
            HUD_CheckPointBar.Hide();
            GetComponent<BusPassenger>().SetAnimationStartPosition();
            StartCoroutine(BusReturn());
            LevelCore.PauseClock();
            car.SetActive(false);
        }
    }

    private IEnumerator BusReturn()
    {
        // Bus and ambulance stops return the car after 2 s, then remove this checkpoint.
        yield return new WaitForSeconds(2.0f);
        car.GetComponent<Car>().enabled = true;
        car.GetComponent<Rigidbody>().isKinematic = false;
        HUD_Accelerate.Reset();
        car.SetActive(true);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        Destroy(gameObject); //for more tubes
        Destroy(this); //for more tubes
        hud.SetActive(true);
        radar.SetActive(true);
        LevelCore.ReturnClock();
    }

    private void Ambulance()
    {
        if (!ambulanceInDock)
        {
            hud.SetActive(false);
            radar.SetActive(false);
            ambulanceInDock = true;
            car.GetComponent<Car>().enabled = false;
            car.GetComponent<Rigidbody>().isKinematic = true;
            tube.GetComponent<Renderer>().enabled = false;
            ambulanceScene.SetActive(true);
            compass.SetNextWeyPoint();
            HUD_CheckPointBar.Hide();
            GetComponent<BusPassenger>().SetAnimationStartPosition();
            StartCoroutine(AmbulanceReturn());
            LevelCore.PauseClock();
            car.SetActive(false);
        }
    }

    private IEnumerator AmbulanceReturn()
    {
        yield return new WaitForSeconds(2.0f);
        car.GetComponent<Car>().enabled = true;
        car.GetComponent<Rigidbody>().isKinematic = false;
        HUD_Accelerate.Reset();
        car.SetActive(true);
        car.GetComponent<Rigidbody>().velocity = Vector3.zero;
        car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        Destroy(gameObject); //for more tubes
        Destroy(this); //for more tubes
        hud.SetActive(true);
        radar.SetActive(true);
        LevelCore.ReturnClock();
    }

}
