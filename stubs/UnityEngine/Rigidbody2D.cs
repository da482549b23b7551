// Stand-in for the Unity engine (UnityEngine.Rigidbody2D, PhysicsUpdateBehaviour2D, ConstantForce2D): bodies that integrate forces into velocity and position each physics step; no collision response.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        private bool m_IsKinematic;
        private Vector2 m_Force;
        private float m_Torque;

        public Vector2 velocity { get; set; }
        // Degrees per second around z.
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        // Linear damping, as Box2D applies it.
        public float drag { get; set; }

        // Switching to kinematic stops the body (velocity and pending forces are cleared).
        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set
            {
                if (value && !m_IsKinematic)
                {
                    velocity = Vector2.zero;
                    angularVelocity = 0f;
                    m_Force = Vector2.zero;
                    m_Torque = 0f;
                }
                m_IsKinematic = value;
            }
        }

        // ForceMode2D.Force: applied over the next physics step. Kinematic bodies ignore forces.
        public void AddForce(Vector2 force)
        {
            if (m_IsKinematic) return;
            m_Force += force;
        }

        internal void EngineAddTorque(float torque)
        {
            if (m_IsKinematic) return;
            m_Torque += torque;
        }

        internal void EngineIntegrate(float dt)
        {
            if (!m_IsKinematic)
            {
                float m = mass > 0f ? mass : 1f;
                Vector2 a = m_Force / m;
                Vector2 v = velocity + a * dt;
                if (drag > 0f) v = v * (1f / (1f + dt * drag));
                velocity = v;
                angularVelocity += m_Torque / m * Mathf.Rad2Deg * dt;
            }
            m_Force = Vector2.zero;
            m_Torque = 0f;

            Vector2 vel = velocity;
            if (vel.x != 0f || vel.y != 0f)
            {
                Vector3 p = transform.position;
                transform.position = new Vector3(p.x + vel.x * dt, p.y + vel.y * dt, p.z);
            }
            if (angularVelocity != 0f)
            {
                Vector3 e = transform.eulerAngles;
                transform.eulerAngles = new Vector3(e.x, e.y, e.z + angularVelocity * dt);
            }
        }
    }

    public class PhysicsUpdateBehaviour2D : Behaviour
    {
    }

    // Adds its forces each physics step to the Rigidbody2D on the same object.
    public sealed class ConstantForce2D : PhysicsUpdateBehaviour2D
    {
        public Vector2 force { get; set; }
        // In the object's own frame (turned with its rotation).
        public Vector2 relativeForce { get; set; }
        public float torque { get; set; }

        internal void EngineApply()
        {
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            if (rb == null) return;
            Vector3 rel = transform.rotation * new Vector3(relativeForce.x, relativeForce.y, 0f);
            rb.AddForce(force + new Vector2(rel.x, rel.y));
            rb.EngineAddTorque(torque);
        }
    }
}
