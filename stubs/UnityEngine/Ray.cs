// Stand-in for the Unity engine (UnityEngine.Ray, RaycastHit, RaycastHit2D): rays and ray-cast results.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get { return m_Origin; } }
        public Vector3 direction { get { return m_Direction; } }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal float m_Distance;

        public Collider collider { get { return m_Collider; } }
        public float distance { get { return m_Distance; } }
    }

    /// <summary>
    /// Only the collider is readable; Unity's RaycastHit2D also has distance, point and a bool
    /// conversion.
    /// </summary>
    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;
        internal float m_Distance;

        public Collider2D collider { get { return m_Collider; } }
    }
}
