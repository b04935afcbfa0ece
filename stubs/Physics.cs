// Stand-in for the game engine: bodies, joints, colliders and collisions. Nothing moves by itself:
// forces change velocities by the ForceMode rules, and the host moves bodies and delivers collisions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
    public enum RigidbodyInterpolation2D { None, Interpolate, Extrapolate }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, maxAngularVelocity = 7f;
        public RigidbodyInterpolation interpolation;
        public RigidbodyConstraints constraints;
        public bool sleeping;

        Vector3 Change(Vector3 force, ForceMode mode) => mode switch
        {
            ForceMode.Force => force / mass * Time.fixedDeltaTime,
            ForceMode.Acceleration => force * Time.fixedDeltaTime,
            ForceMode.Impulse => force / mass,
            _ => force,
        };

        /// <summary>
        /// Velocity changes at once here, while Unity collects forces and applies them in the
        /// physics step. This stub never applies drag; Unity does, on every step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            // Torque is divided by mass here as if it were a force; Unity divides it by the
            // inertia tensor.
            angularVelocity += Change(torque, mode);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - transform.position, force), mode);
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint) => velocity + Vector3.Cross(angularVelocity, worldPoint - transform.position);

        public void Sleep() => sleeping = true;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, mass = 1f, drag;
        public RigidbodyInterpolation2D interpolation;

        /// <summary>
        /// Torque shares the force rule here, divided by mass; Unity uses the body's inertia for
        /// it.
        /// </summary>
        float Change(float force, ForceMode2D mode) => mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => velocity += new Vector2(Change(force.x, mode), Change(force.y, mode));
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) => angularVelocity += Change(torque, mode);
    }

    public class Collider : Behaviour { }

    public class PhysicsMaterial2D : Object { }

    public struct JointDrive
    {
        public float positionSpring, positionDamper, maximumForce;
    }

    public class ConfigurableJoint : Component
    {
        public JointDrive angularXDrive;
        public Vector3 anchor;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
            else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
        }

        internal static bool Ignored(Collider a, Collider b) => (object)a != null && (object)b != null && ignored.Contains((a, b));
    }

    public struct ContactPoint { public Vector3 point; }
    public struct ContactPoint2D { public Vector2 point; }

    public class Collision
    {
        public Collision(GameObject other, Vector3 relativeVelocity, Vector3 point)
        {
            gameObject = other;
            rigidbody = other.GetComponentInParent<Rigidbody>();
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint { point = point } };
        }
        public GameObject gameObject { get; }
        public Rigidbody rigidbody { get; }
        public Vector3 relativeVelocity { get; }
        public ContactPoint[] contacts { get; }
    }

    public class Collision2D
    {
        public Collision2D(GameObject other, Vector2 relativeVelocity, Vector2 point)
        {
            gameObject = other;
            rigidbody = other.GetComponentInParent<Rigidbody2D>();
            this.relativeVelocity = relativeVelocity;
            contacts = new[] { new ContactPoint2D { point = point } };
        }
        public GameObject gameObject { get; }
        public Rigidbody2D rigidbody { get; }
        public Vector2 relativeVelocity { get; }
        public ContactPoint2D[] contacts { get; }
    }
}
