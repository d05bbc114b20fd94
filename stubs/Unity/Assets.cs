// Stand-in for UnityEngine's asset types: plain data, blank where the art is missing; textures hold real pixels
// and read and write PNG/JPEG bytes (StbImageSharp, StbImageWriteSharp).
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    [Serializable]
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color yellow => new Color(1, 0.92156863f, 0.015686275f, 1);
        public static Color operator +(Color x, Color y) => new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
        public static Color operator /(Color x, float d) => new Color(x.r / d, x.g / d, x.b / d, x.a / d);
        public static Color operator *(Color x, float d) => new Color(x.r * d, x.g * d, x.b * d, x.a * d);
        public static implicit operator Color32(Color c) => new Color32(toByte(c.r), toByte(c.g), toByte(c.b), toByte(c.a));
        static byte toByte(float v) => (byte)Math.Round(Mathf.Clamp01(v) * 255);
    }

    [Serializable]
    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color32 Lerp(Color32 x, Color32 y, float t)
        {
            t = Mathf.Clamp01(t);
            byte lerp(byte p, byte q) => (byte)(p + (q - p) * t);
            return new Color32(lerp(x.r, y.r), lerp(x.g, y.g), lerp(x.b, y.b), lerp(x.a, y.a));
        }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    /// <summary>Pixels are stored row by row from the bottom row up, as Unity does.</summary>
    public class Texture2D : Texture
    {
        Color32[] pixels;
        Texture2D() : this(0, 0) { }
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }
        public Color32[] GetPixels32() => (Color32[])pixels.Clone();
        public void SetPixels32(Color32[] colors) => pixels = (Color32[])colors.Clone();
        public Color GetPixel(int x, int y)
        {
            // Coordinates outside the texture are always clamped to the nearest edge pixel here,
            // whereas Unity clamps or repeats them according to the texture's wrap mode, which is
            // Repeat by default.
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }
        public void SetPixel(int x, int y, Color color)
        {
            // A write outside the texture is silently dropped here, whereas Unity clamps or
            // repeats the coordinates according to the texture's wrap mode.
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }
        /// <summary>The colour at normalised coordinates, mixed from the four nearest pixels.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            // Samples past an edge go through GetPixel's clamping, so a border pixel blends only
            // with itself, not with the opposite edge as Unity's default Repeat wrap mode would.
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float tx = x - x0, ty = y - y0;
            Color bottom = GetPixel(x0, y0) * (1 - tx) + GetPixel(x0 + 1, y0) * tx;
            Color top = GetPixel(x0, y0 + 1) * (1 - tx) + GetPixel(x0 + 1, y0 + 1) * tx;
            return bottom * (1 - ty) + top * ty;
        }
        /// <summary>
        /// Does nothing here because reads use the pixel array directly; in Unity, Apply is what
        /// uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
        /// <summary>Decodes PNG or JPEG bytes into this texture, taking the image's size; false when they are no image.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try { image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            width = image.Width;
            height = image.Height;
            pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            return true;
        }
        internal byte[] topDownBytes()
        {
            var data = new byte[width * height * 4];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var c = pixels[y * width + x];
                    int i = ((height - 1 - y) * width + x) * 4;
                    data[i] = c.r; data[i + 1] = c.g; data[i + 2] = c.b; data[i + 3] = c.a;
                }
            return data;
        }
    }

    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            using var stream = new MemoryStream();
            new ImageWriter().WritePng(tex.topDownBytes(), tex.width, tex.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }
        public static byte[] EncodeToJPG(this Texture2D tex, int quality = 75)
        {
            using var stream = new MemoryStream();
            new ImageWriter().WriteJpg(tex.topDownBytes(), tex.width, tex.height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
            return stream.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }
    }

    /// <summary>Nothing is built into the program here, so a Resources path finds nothing, as a missing asset does in Unity.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => null;
    }
}
