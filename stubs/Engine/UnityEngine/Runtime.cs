// Stand-in for the Unity engine: logging, time, screen, application, storage, resources and audio,
// only the members the game's scripts call. Time is simulated (EngineLoop.FrameTime a frame).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        // Off unless the host turns it on: the game logs every request and reply.
        public static bool enabled;

        public static void Log(object message)
        {
            // Prints only when enabled is set, unlike Unity, which always logs.
            if (enabled) { Console.WriteLine("[log] " + message); }
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[error] " + message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return EngineLoop.FrameTime; } }
        public static float fixedDeltaTime { get { return EngineLoop.FrameTime; } }
    }

    public static class Screen
    {
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
        public static float dpi { get { return 326f; } }
        // The stand-in's screen has no cutout: the safe area is the whole screen.
        public static Rect safeArea { get { return new Rect(0, 0, width, height); } }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public enum SystemLanguage { Japanese }

    public enum HorizontalWrapMode { Wrap, Overflow }

    public static class Application
    {
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }

        // No browser here: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in device"; } }
        public static string operatingSystem { get { return "Android OS (stand-in)"; } }
    }

    // Kept in a JSON file whose place the host sets (EngineLoop.PrefsPath).
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                {
                    string path = EngineLoop.PrefsPath;
                    values = path != null && File.Exists(path)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static void SetString(string key, string value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static void Save()
        {
            if (EngineLoop.PrefsPath != null)
            {
                File.WriteAllText(EngineLoop.PrefsPath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Blank placeholders named by their resource path.
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Always returns a new AudioClip named by the path, unlike Unity, which returns the stored
        /// asset or null.
        /// </summary>
        public static Object Load(string path)
        {
            return new AudioClip { name = path };
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return (T)(Object)EngineLoop.PrefabAsset(path);
            }
            // Never null, even for a path with no asset. Unity returns null there.
            T asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = path;
            return asset;
        }
    }

    // Plays nothing; keeps the state the scripts read.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }
}
