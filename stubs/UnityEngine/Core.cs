// Stand-in for the Unity engine's small types: vectors, Mathf, Debug, Application, PlayerPrefs,
// the inspector attributes and the components AudioSource, Canvas, CanvasGroup and Sprite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        /// <summary>
        /// Moves toward the target as a critically damped spring that settles in about smoothTime,
        /// one frame of Time.deltaTime at a call, never passing the target.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float deltaTime = Time.deltaTime;
            // Unity first raises smoothTime to at least 0.0001; this stub does not, so a
            // smoothTime of 0 makes omega infinite.
            float omega = 2f / smoothTime;
            float x = omega * deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target;
            float temp = (currentVelocity + omega * change) * deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * decay;
            float output = target + (change + temp) * decay;
            if (target - current > 0f == output > target)
            {
                output = target;
                currentVelocity = 0f;
            }
            return output;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // Player settings; the example sets them.
        public static string productName = "";
        public static string identifier = "";

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    /// <summary>
    /// Kept in the JSON file that the setting PLAYERPREFS_FILE names (default PlayerPrefs.json), so
    /// that the next launch finds what the last one saved. A key holds one value of one type.
    /// </summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;
        private static string storePath;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.json"; }
        }

        private static Store Prefs
        {
            get
            {
                if (store == null || storePath != FilePath)
                {
                    storePath = FilePath;
                    store = File.Exists(storePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(storePath)) : new Store();
                }
                return store;
            }
        }

        internal static void Reload()
        {
            store = null;
        }

        private static T Get<T>(Dictionary<string, T> values, string key, T defaultValue)
        {
            return values.TryGetValue(key, out T value) ? value : defaultValue;
        }

        private static void Set<T>(Dictionary<string, T> values, string key, T value)
        {
            Remove(key);
            values[key] = value;
            Save();
        }

        private static void Remove(string key)
        {
            Prefs.Int.Remove(key);
            Prefs.Float.Remove(key);
            Prefs.String.Remove(key);
        }

        private static void Save()
        {
            // Unity keeps changes in memory until PlayerPrefs.Save or quitting; this stub rewrites
            // the whole JSON file on every set and delete.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Get(Prefs.Int, key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Set(Prefs.Int, key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Get(Prefs.Float, key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Set(Prefs.Float, key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(Prefs.String, key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(Prefs.String, key, value);
        }

        public static bool HasKey(string key)
        {
            return Prefs.Int.ContainsKey(key) || Prefs.Float.ContainsKey(key) || Prefs.String.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Remove(key);
            Save();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// Unity's HeaderAttribute keeps the text in its header field; this stub discards it.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        /// <summary>
        /// A muted source plays unheard; otherwise a line names the object that plays.
        /// </summary>
        public void Play()
        {
            if (!mute)
            {
                Console.WriteLine("Sound: " + name + " plays");
            }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Unity's Sprite has no public constructor and is made with Sprite.Create; here a sprite
        /// is only a named object with no texture.
        /// </summary>
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A scene load in progress: progress rises each frame to 0.9, then the scene is activated and
    /// the load is done.
    /// </summary>
    public class AsyncOperation
    {
        private readonly string sceneName;

        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
            Host.operations.Add(this);
        }

        internal void Step()
        {
            progress = Math.Min(0.9f, progress + 0.9f * Time.deltaTime);
            if (progress >= 0.9f)
            {
                progress = 1;
                isDone = true;
                Host.operations.Remove(this);
                Console.WriteLine("Scene " + sceneName + " loaded");
            }
        }
    }
}
