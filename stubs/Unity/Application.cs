// Stand-in for UnityEngine's Application, Debug, Time and PlayerPrefs: folders from settings, console logging,
// the frame clock and preferences saved to a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityStandIn;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        static string folder(string setting, string fallback)
        {
            var path = Environment.GetEnvironmentVariable(setting);
            if (string.IsNullOrEmpty(path)) path = fallback;
            Directory.CreateDirectory(path);
            return path;
        }
        static string home(string name) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game", name);
        /// <summary>GAME_DATA_PATH, default ~/.game/data.</summary>
        public static string persistentDataPath => folder("GAME_DATA_PATH", home("data"));
        /// <summary>GAME_CACHE_PATH, default ~/.game/cache.</summary>
        public static string temporaryCachePath => folder("GAME_CACHE_PATH", home("cache"));
        /// <summary>GAME_STREAMING_ASSETS_PATH, default the StreamingAssets folder shipped beside the program.</summary>
        public static string streamingAssetsPath => folder("GAME_STREAMING_ASSETS_PATH", Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
        /// <summary>
        /// Always LinuxPlayer and never the editor in this stub, whatever the host is, unlike
        /// Unity, which reports the platform it is running on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        /// <summary>
        /// Only sets a flag in this stub, where Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => Runtime.quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 of a second in this stub, unlike Unity, which gives the measured time of
        /// the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
    }

    /// <summary>Kept in playerprefs.json under the persistent data folder, saved at each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string file => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        internal static void reload() => values = null;
        static Dictionary<string, JsonElement> load()
        {
            if (values != null) return values;
            values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
            return values;
        }
        static void set(string key, object value)
        {
            load()[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
        public static int GetInt(string key, int defaultValue = 0) => load().TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        public static void SetInt(string key, int value) => set(key, value);
        public static string GetString(string key, string defaultValue = "") => load().TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        public static void SetString(string key, string value) => set(key, value);
        public static bool HasKey(string key) => load().ContainsKey(key);
        public static void DeleteKey(string key)
        {
            if (load().Remove(key)) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    /// <summary>A sound is plain data here (interleaved samples); nothing is played.</summary>
    public class AudioClip : Object
    {
        float[] data = new float[0];
        float _length;
        /// <summary>
        /// The setter exists only in this stub, where Unity's length is read-only; the set value
        /// counts only while frequency is zero.
        /// </summary>
        public float length { get => frequency > 0 ? (float)samples / frequency : _length; set => _length = value; }
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }
        public bool GetData(float[] buffer, int offsetSamples)
        {
            Array.Copy(data, offsetSamples * channels, buffer, 0, Math.Min(buffer.Length, data.Length - offsetSamples * channels));
            // Always true in this stub, where Unity's GetData returns false when it can't read the
            // clip's data.
            return true;
        }
        public bool SetData(float[] buffer, int offsetSamples)
        {
            Array.Copy(buffer, 0, data, offsetSamples * channels, Math.Min(buffer.Length, data.Length - offsetSamples * channels));
            return true;
        }
    }

    /// <summary>Plays nothing: a clip "plays" for its length in frame time.</summary>
    public class AudioSource : Behaviour
    {
        float endTime;
        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1;
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool isPlaying => clip != null && (loop || Time.time < endTime);
        public void Play() => endTime = Time.time + (clip?.length ?? 0) / (pitch == 0 ? 1 : Math.Abs(pitch));
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return Scenes.loadAsync(sceneName, mode == LoadSceneMode.Single);
        }
    }
}
