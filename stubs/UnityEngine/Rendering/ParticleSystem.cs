// Stand-in for the engine's ParticleSystem: no particles are simulated; it keeps whether it plays. The
// effect asset (and its play-on-awake setting) is missing, so it plays only when Play is called. Simulate
// leaves it paused, as the engine does; a playing or paused system counts as alive.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private bool m_Playing;
        private bool m_Paused;

        public void Play()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                ps.m_Playing = true;
                ps.m_Paused = false;
            }
        }

        public bool IsAlive(bool withChildren)
        {
            if (!withChildren)
            {
                return m_Playing || m_Paused;
            }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (ps.m_Playing || ps.m_Paused)
                {
                    return true;
                }
            }
            return false;
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            ParticleSystem[] systems = withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
            foreach (ParticleSystem ps in systems)
            {
                ps.m_Playing = false;
                ps.m_Paused = true;
            }
        }
    }
}
