// Stand-in for UnityEngine's ParticleSystem, Gradient, Light, Camera and MeshRenderer: their colours and play state as plain data;
// no particle is simulated and nothing is drawn.
using System;

namespace UnityEngine
{
    public enum GradientMode { Blend }
    public enum ColorSpace { Gamma = 0, Linear = 1 }
    public enum ParticleSystemGradientMode { Color, Gradient, TwoColors, TwoGradients, RandomColor }
    public enum ParticleSystemStopBehavior { StopEmitting }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha, time;
        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    /// <summary>A new gradient is white and opaque from start to end, as in Unity.</summary>
    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
        public GradientMode mode;
        public ColorSpace colorSpace;
    }

    public class Light : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get => m_Color; set => m_Color = value; }
        [SerializeField] float m_Intensity = 1;
        public float intensity { get => m_Intensity; set => m_Intensity = value; }
    }

    /// <summary>
    /// This Camera has no members, so there are no projection or rendering settings to read or set,
    /// unlike Unity's Camera.
    /// </summary>
    public class Camera : Behaviour
    {
    }

    /// <summary>
    /// This MeshRenderer has no members, so there are no materials or bounds to read or set, unlike
    /// Unity's MeshRenderer.
    /// </summary>
    public class MeshRenderer : Component
    {
    }

    /// <summary>
    /// A system plays from its creation (Unity's play on awake). Nothing is simulated, so no particle outlives a stop:
    /// a stopped system is at once no longer emitting and stopped.
    /// </summary>
    public class ParticleSystem : Component
    {
        [Serializable]
        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode;
            public Color color, colorMin, colorMax;
            public Gradient gradient, gradientMin, gradientMax;
        }

        [Serializable]
        public class MainModule { public MinMaxGradient startColor = new MinMaxGradient { color = Color.white }; }
        [Serializable]
        public class ColorModule { public bool enabled; public MinMaxGradient color = new MinMaxGradient { color = Color.white }; }
        [Serializable]
        public class TrailModule { public bool enabled; public MinMaxGradient colorOverLifetime, colorOverTrail; }

        enum State { Playing, Paused, Stopped }

        [SerializeField] State m_State;
        [SerializeField] MainModule m_Main = new MainModule();
        [SerializeField] ColorModule m_ColorOverLifetime = new ColorModule(), m_ColorBySpeed = new ColorModule();
        [SerializeField] TrailModule m_Trails = new TrailModule();

        public MainModule main => m_Main;
        public ColorModule colorOverLifetime => m_ColorOverLifetime;
        public ColorModule colorBySpeed => m_ColorBySpeed;
        public TrailModule trails => m_Trails;

        public bool isStopped => m_State == State.Stopped;
        public bool isPaused => m_State == State.Paused;
        /// <summary>
        /// A paused system counts as emitting here, unlike Unity, where a paused system is not
        /// emitting.
        /// </summary>
        public bool isEmitting => m_State != State.Stopped;

        public void Play(bool withChildren = true) => setState(State.Playing, withChildren);
        public void Pause(bool withChildren = true) => setState(State.Paused, withChildren);
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) => setState(State.Stopped, withChildren);

        void setState(State state, bool withChildren)
        {
            foreach (var system in withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this })
                system.m_State = state;
        }
    }
}
