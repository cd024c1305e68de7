// Stand-in for the engine's AnimatorStateInfo: the state an Animator is in and how far it has played.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string m_Name;
        private readonly float m_NormalizedTime;
        private readonly float m_Length;

        internal AnimatorStateInfo(string name, float normalizedTime, float length)
        {
            m_Name = name;
            m_NormalizedTime = normalizedTime;
            m_Length = length;
        }

        /// <summary>Plays counted from the state's start: 1 is one full play.</summary>
        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }

        /// <summary>Seconds one play of the state lasts.</summary>
        public float length
        {
            get { return m_Length; }
        }

        public bool IsName(string name)
        {
            return m_Name == name;
        }
    }
}
