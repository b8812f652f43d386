// Stand-in for the Unity engine (not Unity's code): the built-in components as plain data, with no physics, sound or drawing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public float drag;
        bool kinematic;

        // A kinematic body is moved by its transform alone: its velocities are zero.
        public bool isKinematic
        {
            get => kinematic;
            set
            {
                kinematic = value;
                if (value) velocity = angularVelocity = Vector3.zero;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
        public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += torque;
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, rpm;
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class HingeJoint : Component
    {
        public JointLimits limits;
        public Rigidbody connectedBody;
        public Vector3 anchor, connectedAnchor;
        public bool useLimits;
    }

    public class Camera : Behaviour
    {
        // The first enabled camera of the scene.
        public static Camera main => EngineHost.SceneObjects().SelectMany(g => g.components).OfType<Camera>().FirstOrDefault(c => c.enabled);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out float v) ? v : 0f;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Animator : Behaviour
    {
        // The state that Play started last (the host reads it; nothing is animated).
        public string state;

        public void Play(string stateName) => state = stateName;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
}

namespace UnityEngine.UI
{
    // Car.cs has `using UnityEngine.UI;` and uses nothing of it.
    internal static class UnusedUI
    {
    }
}
