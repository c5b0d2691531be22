// Stand-in for the Unity engine's 2D joints and effectors, plain: they keep the settings that the
// scripts give them (motor, suspension, anchors, speed, ...) and do not act on the bodies:
// no solver is rebuilt.
namespace UnityEngine
{
    public struct JointMotor2D
    {
        /// <summary>The speed the motor aims for, in degrees per second (units per second for a slider).</summary>
        public float motorSpeed { get; set; }
    }

    public struct JointSuspension2D
    {
        public float dampingRatio { get; set; }
        public float frequency { get; set; }
    }

    [RequireComponent(typeof(Rigidbody2D))]
    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class AnchoredJoint2D : Joint2D
    {
        /// <summary>Where the joint holds this body, in its local space.</summary>
        public Vector2 anchor;
        /// <summary>Where the joint holds the connected body, in its local space (world space without one); kept as set.</summary>
        public Vector2 connectedAnchor;
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
        public bool useMotor;
        public JointMotor2D motor = new JointMotor2D { motorSpeed = 0f };
    }

    public class WheelJoint2D : AnchoredJoint2D
    {
        public bool useMotor;
        public JointMotor2D motor = new JointMotor2D { motorSpeed = 0f };
        public JointSuspension2D suspension = new JointSuspension2D { dampingRatio = 0.7f, frequency = 2f };
    }

    public class SliderJoint2D : AnchoredJoint2D
    {
        public bool useMotor;
        public JointMotor2D motor = new JointMotor2D { motorSpeed = 0f };
    }

    public class SpringJoint2D : AnchoredJoint2D { }

    public class Effector2D : Behaviour { }

    /// <summary>A one-way platform's settings.</summary>
    public class PlatformEffector2D : Effector2D { }

    /// <summary>A conveyor surface's settings: speed along the surface, in units per second.</summary>
    public class SurfaceEffector2D : Effector2D
    {
        public float speed;
    }
}
