/*
 * Makes a cargo body fail the level when it touches or enters anything outside a fixed set of
 * allowed names, and lets other code pause, resume or mute that check. Pause stores the body's
 * velocities and makes it kinematic. Resume turns the check back on, restores physics and applies
 * the saved motion again.
 */
using UnityEngine;

public class Cargo : MonoBehaviour
{
    private Vector3 savedVelocity;
    private Vector3 savedAngularVelocity;
    private bool isActive = true;

    // Use this for initialization
    void Start()
    {
        // Renamed at start so cargo pieces match "Cargo" in the exemption list and do not fail on
        // contact with one another.
        gameObject.name = "Cargo";
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        // Deactive mutes both checks until Active or Resume is called.
        if (!isActive)
        {
            return;
        }
        // Collisions also exempt Caravan, Conveyor Model and truck_top, which the trigger check
        // does not.
        if (collision.gameObject.name != "Pine_trunks" && collision.gameObject.name != "Cargo" && collision.gameObject.name != "Barrel" && collision.gameObject.name != "Crate" && collision.gameObject.name != "Caravan" && collision.gameObject.name != "Hay-bale" && collision.gameObject.name != "Flat Stones" && collision.gameObject.name != "GhostTractor+Wagon" && collision.gameObject.name != "GhostTractor+Wagon+Pine" && collision.gameObject.name != "GhostTractor+Wagon+Barrel" && collision.gameObject.name != "GhostTractor+Wagon+Create" && collision.gameObject.name != "Conveyor Model" && collision.gameObject.name != "truck_top" && collision.gameObject.name != "GhostTractor+Wagon+Hay")
        {
            LevelCore.ShowFailedLevel(collision.contacts[0].point);
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (!isActive)
        {
            return;
        }
        // Trigger events carry no contact point, so Vector3.zero is reported; CheckPoint triggers
        // are exempt here.
        if (other.gameObject.name != "Pine_trunks" && other.gameObject.name != "Cargo" && other.gameObject.name != "Barrel" && other.gameObject.name != "Crate" && other.gameObject.name != "Hay-bale" && other.gameObject.name != "Flat Stones" && other.gameObject.name != "GhostTractor+Wagon" && other.gameObject.name != "GhostTractor+Wagon+Pine" && other.gameObject.name != "GhostTractor+Wagon+Barrel" && other.gameObject.name != "GhostTractor+Wagon+Create" && other.gameObject.name != "CheckPoint" && other.gameObject.name != "GhostTractor+Wagon+Hay")
        {
            LevelCore.ShowFailedLevel(Vector3.zero);
        }
    }

    public void Pause()
    {
        savedVelocity = GetComponent<Rigidbody>().velocity;
        savedAngularVelocity = GetComponent<Rigidbody>().angularVelocity;
        GetComponent<Rigidbody>().isKinematic = true;
    }

    public void Resume()
    {
        Active();
        // Physics is restored before the saved velocities are added, since a kinematic body
        // ignores added forces.
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().AddForce(savedVelocity, ForceMode.VelocityChange);
        GetComponent<Rigidbody>().AddTorque(savedAngularVelocity, ForceMode.VelocityChange);
    }

    public void Active()
    {
        isActive = true;
    }

    public void Deactive()
    {
        isActive = false;
    }
}
