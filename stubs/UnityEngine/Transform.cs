// Stand-in for Unity's Transform: parent and children, local and world position, rotation and
// scale, and the moves the game's scripts make.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_Parent;
        internal List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 lossyScale
        {
            // Scales are multiplied axis by axis with rotations ignored, so under rotated,
            // non-uniformly scaled parents this differs from Unity's lossyScale.
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public int childCount { get { return m_Children.Count; } }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

        public Transform GetChild(int p_Index)
        {
            return m_Children[p_Index];
        }

        public Vector3 TransformPoint(Vector3 p_Point)
        {
            // The point is scaled by lossyScale and then turned by the world rotation; Unity
            // applies each level's own scale and rotation in turn, so the results differ for
            // rotated children of non-uniformly scaled parents.
            return position + rotation * Vector3.Scale(lossyScale, p_Point);
        }

        public Vector3 InverseTransformPoint(Vector3 p_Point)
        {
            Vector3 t_Scale = lossyScale;
            Vector3 t_Local = Quaternion.Inverse(rotation) * (p_Point - position);
            return new Vector3(t_Local.x / t_Scale.x, t_Local.y / t_Scale.y, t_Local.z / t_Scale.z);
        }

        public void SetParent(Transform p_Parent, bool p_WorldPositionStays = true)
        {
            Vector3 t_Position = position;
            Quaternion t_Rotation = rotation;
            Vector3 t_Scale = lossyScale;
            if (m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
            }
            m_Parent = p_Parent;
            if (p_Parent != null)
            {
                p_Parent.m_Children.Add(this);
            }
            if (p_WorldPositionStays)
            {
                Vector3 t_ParentScale = p_Parent == null ? Vector3.one : p_Parent.lossyScale;
                position = t_Position;
                rotation = t_Rotation;
                m_LocalScale = new Vector3(t_Scale.x / t_ParentScale.x, t_Scale.y / t_ParentScale.y, t_Scale.z / t_ParentScale.z);
            }
        }

        // A path of child names separated by '/'.
        public Transform Find(string p_Path)
        {
            Transform t_Current = this;
            foreach (string t_Name in p_Path.Split('/'))
            {
                t_Current = t_Current.m_Children.Find(c => c.name == t_Name);
                if (t_Current == null)
                {
                    return null;
                }
            }
            return t_Current;
        }

        public void Rotate(float p_X, float p_Y, float p_Z)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(p_X, p_Y, p_Z);
        }

        public void Rotate(Vector3 p_Eulers)
        {
            Rotate(p_Eulers.x, p_Eulers.y, p_Eulers.z);
        }

        public void Translate(Vector3 p_Translation, Space p_RelativeTo = Space.Self)
        {
            position += p_RelativeTo == Space.Self ? rotation * p_Translation : p_Translation;
        }

        public void LookAt(Vector3 p_Target, Vector3 p_Up)
        {
            rotation = Quaternion.LookRotation(p_Target - position, p_Up);
        }

        public void LookAt(Vector3 p_Target)
        {
            LookAt(p_Target, Vector3.up);
        }
    }
}
