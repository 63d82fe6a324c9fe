// A plain stand-in for the Unity engine: bodies, colliders, joints and sound with no simulation.
// What physics would report (a wheel's rpm and slip, a body's velocity) is state the host sets;
// the one thing rays hit is the ground plane y = 0.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            var down = direction.normalized;
            if (origin.y < 0 || down.y >= 0 || origin.y / -down.y > distance)
            {
                return false;
            }
            hitInfo.point = origin + down * (origin.y / -down.y);
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
    }

    public class Collider : Component
    {
    }

    public struct WheelHit
    {
        public Vector3 point;
        public float sidewaysSlip;
    }

    public class WheelCollider : Collider
    {
        public float rpm;
        public float sidewaysSlip;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public Vector3 center;
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;

        /// <summary>The ground under the wheel and its slip; false, with no hit, when the wheel is in the air.</summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            RaycastHit ground;
            if (!Physics.Raycast(this.transform.TransformPoint(this.center), -this.transform.up, out ground, this.suspensionDistance + this.radius))
            {
                return false;
            }
            hit.point = ground.point;
            hit.sidewaysSlip = this.sidewaysSlip;
            return true;
        }
    }

    public enum ConfigurableJointMotion
    {
        Locked,
        Free,
    }

    public class ConfigurableJoint : Component
    {
        public Rigidbody connectedBody;
        public ConfigurableJointMotion zMotion = ConfigurableJointMotion.Free;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying;

        public void Play()
        {
            this.isPlaying = true;
        }
    }
}
