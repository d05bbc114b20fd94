// Stand-in for UnityEngine.Networking's audio download: reads a local file and decodes 16-bit PCM WAV into an AudioClip.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum AudioType { UNKNOWN, WAV, MPEG, OGGVORBIS }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, DataProcessingError }
        internal Uri uri;
        internal AudioType audioType;
        internal AudioClip clip;
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }

        /// <summary>Done at once: the file is read and decoded before this returns.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                // Unity's request also decodes MPEG and Ogg Vorbis; here any type but WAV ends in
                // DataProcessingError and no clip.
                if (audioType != AudioType.WAV) throw new NotSupportedException("only WAV sound can be decoded here, not " + audioType);
                // Only a local file is read, from the URI's LocalPath, where Unity's request also
                // downloads over HTTP.
                clip = decodeWav(File.ReadAllBytes(uri.LocalPath), Path.GetFileNameWithoutExtension(uri.LocalPath));
                result = Result.Success;
            }
            catch (Exception e) when (e is IOException || e is NotSupportedException || e is FormatException || e is UnauthorizedAccessException)
            {
                error = e.Message;
                result = e is IOException || e is UnauthorizedAccessException ? Result.ConnectionError : Result.DataProcessingError;
            }
            return new UnityWebRequestAsyncOperation();
        }

        /// <summary>Lets go of the downloaded clip; whoever took it keeps it.</summary>
        public void Dispose() => clip = null;

        static AudioClip decodeWav(byte[] bytes, string name)
        {
            using var reader = new BinaryReader(new MemoryStream(bytes));
            if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "RIFF") throw new FormatException("not a WAV file");
            reader.ReadInt32();
            if (Encoding.ASCII.GetString(reader.ReadBytes(4)) != "WAVE") throw new FormatException("not a WAV file");
            int channels = 0, frequency = 0, bits = 0;
            while (reader.BaseStream.Position + 8 <= bytes.Length)
            {
                string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                int size = reader.ReadInt32();
                if (id == "fmt ")
                {
                    reader.ReadInt16();
                    channels = reader.ReadInt16();
                    frequency = reader.ReadInt32();
                    reader.ReadBytes(6);
                    bits = reader.ReadInt16();
                    reader.ReadBytes(size - 16);
                }
                else if (id == "data")
                {
                    if (bits != 16 || channels == 0) throw new FormatException("only 16-bit PCM WAV is read");
                    int count = Math.Min(size, bytes.Length - (int)reader.BaseStream.Position) / 2;
                    var data = new float[count];
                    for (int i = 0; i < count; i++) data[i] = reader.ReadInt16() / 32768f;
                    var clip = AudioClip.Create(name, count / channels, channels, frequency, false);
                    clip.SetData(data, 0);
                    return clip;
                }
                else reader.ReadBytes(size);
            }
            throw new FormatException("WAV file has no data");
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation() { isDone = true; progress = 1; }
        /// <summary>The request is already done, so a handler runs as soon as it is added, as Unity does for a finished operation.</summary>
        public event Action<AsyncOperation> completed
        {
            add => value?.Invoke(this);
            remove { }
        }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(Uri uri, AudioType audioType) => new UnityWebRequest { uri = uri, audioType = audioType };
    }

    public static class DownloadHandlerAudioClip
    {
        public static AudioClip GetContent(UnityWebRequest request) => request.clip;
    }
}
