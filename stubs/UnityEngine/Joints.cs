// Stand-in for the Unity engine's 2D joints and effectors, plain: they keep the settings that the
// scripts give them (motor, suspension, anchors, limits, speed, ...) and do not act on the bodies:
// no solver is rebuilt.
namespace UnityEngine
{
    public struct JointMotor2D
    {
        /// <summary>The speed the motor aims for, in degrees per second (units per second for a slider).</summary>
        public float motorSpeed { get; set; }
        public float maxMotorTorque { get; set; }
    }

    public struct JointSuspension2D
    {
        public float dampingRatio { get; set; }
        public float frequency { get; set; }
        public float angle { get; set; }
    }

    public struct JointAngleLimits2D
    {
        public float min { get; set; }
        public float max { get; set; }
    }

    public struct JointTranslationLimits2D
    {
        public float min { get; set; }
        public float max { get; set; }
    }

    public enum JointLimitState2D { Inactive, LowerLimit, UpperLimit, EqualLimits }

    [RequireComponent(typeof(Rigidbody2D))]
    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public bool enableCollision;
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;

        public Rigidbody2D attachedRigidbody { get { return GetComponent<Rigidbody2D>(); } }

        /// <summary>No solver: a joint never pulls.</summary>
        public Vector2 reactionForce { get { return Vector2.zero; } }
        public float reactionTorque { get { return 0f; } }
        public Vector2 GetReactionForce(float timeStep) { return Vector2.zero; }
        public float GetReactionTorque(float timeStep) { return 0f; }
    }

    public class AnchoredJoint2D : Joint2D
    {
        /// <summary>Where the joint holds this body, in its local space.</summary>
        public Vector2 anchor;
        /// <summary>Where the joint holds the connected body, in its local space (world space without one); kept as set.</summary>
        public Vector2 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
    }

    public class HingeJoint2D : AnchoredJoint2D
    {
        public bool useMotor;
        public JointMotor2D motor = new JointMotor2D { motorSpeed = 0f, maxMotorTorque = 10000f };
        public bool useLimits;
        public JointAngleLimits2D limits = new JointAngleLimits2D { min = 0f, max = 359f };
        public JointLimitState2D limitState { get { return JointLimitState2D.Inactive; } }
        public float referenceAngle { get { return 0f; } }
    }

    public class WheelJoint2D : AnchoredJoint2D
    {
        public bool useMotor;
        public JointMotor2D motor = new JointMotor2D { motorSpeed = 0f, maxMotorTorque = 10000f };
        public JointSuspension2D suspension = new JointSuspension2D { dampingRatio = 0.7f, frequency = 2f, angle = 90f };
    }

    public class SliderJoint2D : AnchoredJoint2D
    {
        /// <summary>The axis the body slides along, in degrees.</summary>
        public float angle;
        public bool autoConfigureAngle = true;
        public bool useMotor;
        public JointMotor2D motor = new JointMotor2D { motorSpeed = 0f, maxMotorTorque = 10000f };
        public bool useLimits;
        public JointTranslationLimits2D limits = new JointTranslationLimits2D { min = 0f, max = 0f };
        public JointLimitState2D limitState { get { return JointLimitState2D.Inactive; } }
        public float referenceAngle { get { return 0f; } }
    }

    public class SpringJoint2D : AnchoredJoint2D
    {
        public float distance = 1f;
        public bool autoConfigureDistance = true;
        public float dampingRatio;
        public float frequency = 1f;
    }

    public class DistanceJoint2D : AnchoredJoint2D
    {
        public float distance = 1f;
        public bool autoConfigureDistance = true;
        public bool maxDistanceOnly;
    }

    public class Effector2D : Behaviour
    {
        public bool useColliderMask = true;
        public int colliderMask = Physics2D.AllLayers;
    }

    /// <summary>A one-way platform's settings.</summary>
    public class PlatformEffector2D : Effector2D
    {
        public bool useOneWay = true;
        public bool useOneWayGrouping;
        public float surfaceArc = 180f;
        public bool useSideFriction;
        public bool useSideBounce;
        public float sideArc = 1f;
        public float rotationalOffset;
    }

    /// <summary>A conveyor surface's settings: speed along the surface, in units per second.</summary>
    public class SurfaceEffector2D : Effector2D
    {
        public float speed;
        public float speedVariation;
        public float forceScale = 0.1f;
        public bool useContactForce;
        public bool useFriction = true;
        public bool useBounce = true;
    }
}
