// Stand-in for Unity's world pieces (part of the plain engine stand-in: no rendering, no physics engine):
// agents walk straight to their destination, a character controller moves over flat ground at y = 0,
// rays hit box colliders, and animators, particles, sounds, bodies and wheels keep what they are told.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Walks its object straight toward the destination over the ground (y kept) at speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120f, stoppingDistance;
        public int areaMask = -1;
        public bool isStopped, updateRotation = true;
        bool hasTarget;
        Vector3 target, moved;

        public Vector3 destination { get { return hasTarget ? target : transform.position; } set { SetDestination(value); } }
        public bool SetDestination(Vector3 target) { this.target = target; hasTarget = true; return true; }
        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }
        public Vector3 velocity { get { return isActiveAndEnabled ? moved : Vector3.zero; } set { moved = value; } }
        public float remainingDistance { get { return hasTarget ? Flat(target - transform.position).magnitude : 0f; } }
        public NavMeshPath path { get { return new NavMeshPath { corners = hasTarget ? new[] { transform.position, target } : new Vector3[0] }; } }
        static Vector3 Flat(Vector3 v) { v.y = 0f; return v; }

        internal override void EngineUpdate()
        {
            moved = Vector3.zero;
            if (!hasTarget || isStopped || Time.deltaTime <= 0f) return;
            var to = Flat(target - transform.position);
            float step = Mathf.Min(speed * Time.deltaTime, to.magnitude - stoppingDistance);
            if (step <= 0f) return;
            var move = to.normalized * step;
            transform.position += move;
            moved = move / Time.deltaTime;
            if (updateRotation) transform.rotation = Quaternion.LookRotation(move);
        }
    }

    public class NavMeshPath { public Vector3[] corners; }
    public struct NavMeshHit { public Vector3 position; }
    public static class NavMesh
    {
        /// <summary>The mesh is the flat ground at y = 0: the hit is the point dropped onto it.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0f, sourcePosition.z) };
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
    }

    /// <summary>Moves its object over flat ground at y = 0; grounded when standing on it.</summary>
    public class CharacterController : Collider
    {
        public bool isGrounded { get { return transform.position.y <= 0f; } }
        public void Move(Vector3 motion)
        {
            if (!enabled) return;
            var p = transform.position + motion;
            if (p.y < 0f) p.y = 0f;
            transform.position = p;
        }
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, rpm;
        public void GetWorldPose(out Vector3 pos, out Quaternion quat) { pos = transform.position; quat = transform.rotation; }
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    /// <summary>Keeps its flags and the forces added (in forces); nothing falls or flies.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public Vector3 centerOfMass;
        public List<Vector3> forces = new List<Vector3>();
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { forces.Add(force); }
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }
    public static class Physics
    {
        /// <summary>The nearest enabled BoxCollider of an active object along the ray (rays starting inside a box pass out of it).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (var go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (var box in go.GetComponents<BoxCollider>())
                    {
                        if (!box.enabled) continue;
                        var t = box.transform;
                        Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
                        o -= box.center;
                        float near = 0f, far = maxDistance;
                        int axis = -1;
                        for (int i = 0; i < 3; i++)
                        {
                            float half = Mathf.Abs(box.size[i]) / 2f;
                            if (d[i] == 0f) { if (Mathf.Abs(o[i]) > half) far = -1f; continue; }
                            float t1 = (-half - o[i]) / d[i], t2 = (half - o[i]) / d[i];
                            if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                            if (t1 > near) { near = t1; axis = i; }
                            far = Mathf.Min(far, t2);
                        }
                        if (axis < 0 || near > far || found && near >= hitInfo.distance) continue;
                        hitInfo = new RaycastHit { distance = near, collider = box };
                        found = true;
                    }
            return found;
        }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }
    public enum AvatarIKHint { LeftKnee, RightKnee, LeftElbow, RightElbow }

    /// <summary>
    /// Keeps the parameters, triggers and IK settings the game sets, readable back; plays nothing and
    /// fires nothing by itself (the host delivers animation events and OnAnimatorIK).
    /// </summary>
    public class Animator : Behaviour
    {
        // A list rather than a dictionary so that Instantiate gives the copy its own values.
        List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
        void Set(string key, object value)
        {
            values.RemoveAll(p => p.Key == key);
            values.Add(new KeyValuePair<string, object>(key, value));
        }
        T Get<T>(string key)
        {
            foreach (var p in values) if (p.Key == key && p.Value is T v) return v;
            return default(T);
        }

        public void SetBool(string name, bool value) { Set(name, value); }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public float GetFloat(string name) { return Get<float>(name); }
        /// <summary>A trigger stays set until ResetTrigger (no state machine consumes it).</summary>
        public void SetTrigger(string name) { Set(name, true); }
        public void ResetTrigger(string name) { Set(name, false); }
        public bool IsTriggerSet(string name) { return Get<bool>(name); }

        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { Set("IKPositionWeight/" + goal, value); }
        public float GetIKPositionWeight(AvatarIKGoal goal) { return Get<float>("IKPositionWeight/" + goal); }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { Set("IKRotationWeight/" + goal, value); }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { Set("IKPosition/" + goal, goalPosition); }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { return Get<Vector3>("IKPosition/" + goal); }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { Set("IKRotation/" + goal, goalRotation); }
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value) { Set("IKHintPositionWeight/" + hint, value); }
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition) { Set("IKHintPosition/" + hint, hintPosition); }
        public Vector3 GetIKHintPosition(AvatarIKHint hint) { return Get<Vector3>("IKHintPosition/" + hint); }
        public void SetLookAtWeight(float weight) { Set("LookAtWeight", weight); }
        public void SetLookAtPosition(Vector3 lookAtPosition) { Set("LookAtPosition", lookAtPosition); }
        /// <summary>Stand-in read-back of SetLookAtWeight and SetLookAtPosition.</summary>
        public float lookAtWeight { get { return Get<float>("LookAtWeight"); } }
        public Vector3 lookAtPosition { get { return Get<Vector3>("LookAtPosition"); } }
    }

    /// <summary>Keeps its play state and start colour; emits nothing.</summary>
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    /// <summary>Keeps its clip, settings and play state; makes no sound.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
