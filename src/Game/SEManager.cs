using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Sound effects: plays them, packs a clip into the bytes a pool stores and back, and draws a clip's waveform.
    /// </summary>
    public class SEManager : Manager
    {
        [SerializeField] private List<AudioClip> _clips;

        /// <summary>Plays the manager's clip of that name; an unknown name plays nothing.</summary>
        public void PlaySE(string name)
        {
            var clip = _clips.Find(c => c != null && c.name == name);
            if (clip != null) playSE(clip);
        }

        /// <summary>Plays the clip on a sound source of its own, which is removed when the clip ends or has faded out.</summary>
        public SESource playSE(AudioClip clip)
        {
            var source = new GameObject("SESource").AddComponent<SESource>();
            source.transform.SetParent(transform);
            source.clip = clip;
            source.onFinished += finished => finished.remove();
            source.play();
            return source;
        }

        /// <summary>Channels, frequency and sample count, then the samples as 16-bit values.</summary>
        public byte[] Compress(AudioClip clip)
        {
            var data = new float[clip.samples * clip.channels];
            clip.GetData(data, 0);
            using var stream = new MemoryStream();
            using var writer = new BinaryWriter(stream);
            writer.Write(clip.channels);
            writer.Write(clip.frequency);
            writer.Write(clip.samples);
            foreach (var sample in data)
                writer.Write((short)Math.Round(Mathf.Clamp(sample, -1, 1) * short.MaxValue));
            writer.Flush();
            return stream.ToArray();
        }

        public AudioClip Decompress(byte[] bytes)
        {
            using var reader = new BinaryReader(new MemoryStream(bytes));
            int channels = reader.ReadInt32(), frequency = reader.ReadInt32(), samples = reader.ReadInt32();
            var data = new float[samples * channels];
            for (int i = 0; i < data.Length; i++)
                data[i] = reader.ReadInt16() / (float)short.MaxValue;
            var clip = AudioClip.Create("sound", samples, channels, frequency, false);
            clip.SetData(data, 0);
            return clip;
        }

        /// <summary>The clip's loudest value per column, drawn as a bar around the middle on a clear background.</summary>
        public static Texture2D GenerateWaveTexture(AudioClip clip, int width, int height, int padding)
        {
            var texture = new Texture2D(width, height);
            var data = new float[clip.samples * clip.channels];
            clip.GetData(data, 0);
            int perColumn = Math.Max(1, data.Length / width);
            float half = (height - padding * 2) / 2f;
            for (int x = 0; x < width; x++)
            {
                float peak = 0;
                for (int i = x * perColumn; i < Math.Min(data.Length, (x + 1) * perColumn); i++)
                    peak = Math.Max(peak, Math.Abs(data[i]));
                for (int y = 0; y < height; y++)
                    texture.SetPixel(x, y, Math.Abs(y - height / 2f) <= peak * half ? Color.white : new Color(0, 0, 0, 0));
            }
            texture.Apply();
            return texture;
        }
    }
}
