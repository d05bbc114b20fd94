using System;
using UnityEngine;

namespace Game.Animations
{
    public enum ColorTargetType { MeshRenderer, MeshAnimator, Light, ParticleSystem }

    public enum ParticleColorTarget { StartColor, ColorOverLifetime, ColorBySpeed, TrailColorOverLifetime, ColorOverTrail }

    /// <summary>One colour in an effect, found by its path under the effect; equal by value.</summary>
    [Serializable]
    public struct ColorTarget
    {
        public string path;
        public ColorTargetType type;
        public int index;
        public ParticleColorTarget particleType;

        public static ColorTarget FromMesh(string path) => new ColorTarget { path = path, type = ColorTargetType.MeshRenderer };
        public static ColorTarget FromMeshAnimator(string path, int index) => new ColorTarget { path = path, type = ColorTargetType.MeshAnimator, index = index };
        public static ColorTarget FromLight(string path) => new ColorTarget { path = path, type = ColorTargetType.Light };
        public static ColorTarget FromParticle(string path, ParticleColorTarget particleType, int index) =>
            new ColorTarget { path = path, type = ColorTargetType.ParticleSystem, particleType = particleType, index = index };
    }

    /// <summary>Targets of one colour that are recoloured together.</summary>
    [Serializable]
    public class ColorTargetGroup
    {
        public Color color;
        public ColorTarget[] targets;
    }

    public static class ColorHelper
    {
        /// <summary>The distance between the two colours in RGB space; alpha takes no part.</summary>
        public static float getColorDifferenceRGB(Color a, Color b)
        {
            float r = a.r - b.r, g = a.g - b.g, bl = a.b - b.b;
            return (float)Math.Sqrt(r * r + g * g + bl * bl);
        }
    }
}
