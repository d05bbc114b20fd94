// Stand-in for UnityEngine's asset types: plain data, blank where the art is missing.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
}
