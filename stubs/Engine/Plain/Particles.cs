// Stand-in for Unity's ParticleSystem and its module views (main, emission), MinMaxGradient, MinMaxCurve.
// plain: holds the values set on it, does nothing else (no particles are made).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        internal MinMaxGradient m_startColor = new MinMaxGradient(Color.white);
        internal MinMaxCurve m_startRotation;
        internal bool m_emissionEnabled = true;
        bool m_playing;

        public bool isPlaying { get { return m_playing; } }
        public void Play() { m_playing = true; }
        public void Stop() { m_playing = false; }

        /// <summary>A view onto this system, as in Unity: `var m = ps.main; m.startColor = c;` stores onto the system.</summary>
        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem m_system;
            internal MainModule(ParticleSystem ps) { m_system = ps; }
            public MinMaxGradient startColor { get { return m_system.m_startColor; } set { m_system.m_startColor = value; } }
            /// <summary>Radians.</summary>
            public MinMaxCurve startRotation { get { return m_system.m_startRotation; } set { m_system.m_startRotation = value; } }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem m_system;
            internal EmissionModule(ParticleSystem ps) { m_system = ps; }
            public bool enabled { get { return m_system.m_emissionEnabled; } set { m_system.m_emissionEnabled = value; } }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color c) { color = c; }
            public static implicit operator MinMaxGradient(Color c) { return new MinMaxGradient(c); }
        }

        public struct MinMaxCurve
        {
            public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(); }
        }
    }
}
