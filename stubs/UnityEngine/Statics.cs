// Stand-in for the Unity engine's static services: time, input, random numbers, saved preferences,
// scene loading, logging and the waits that coroutines yield.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>Scaled seconds since the start; it stands still while timeScale is 0.</summary>
        public static double time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return EngineLoop.HeldKeys.Contains(key);
        }

        /// <summary>A key is held for one frame only (EngineLoop.HoldKey), so it goes down on that frame.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return EngineLoop.HeldKeys.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to standard output with a "Debug.Log: " prefix; Unity sends them to its
            // console and log file.
            Console.WriteLine("Debug.Log: " + message);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself never comes out; Unity's float Range can
            // return max.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Application
    {
        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        /// <summary>Ends the run; like Unity on quitting, the preferences are written.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineLoop.QuitRequested = true;
            Console.WriteLine("Application.Quit");
        }
    }

    /// <summary>Saved preferences, kept in the file at FilePath: Save writes it, setting FilePath reads it.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        private static string path;

        /// <summary>
        /// FilePath and All have no counterpart in Unity; setting FilePath drops every value held
        /// and reads them back from a tab-separated file of type, key and value.
        /// </summary>
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                Values.Clear();
                if (path == null || !File.Exists(path))
                    return;
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] parts = line.Split('\t', 3);
                    if (parts[0] == "int")
                        Values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                    else if (parts[0] == "float")
                        Values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                    else
                        Values[parts[1]] = parts[2];
                }
            }
        }

        public static IEnumerable<KeyValuePair<string, object>> All()
        {
            return Values.OrderBy(v => v.Key);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : 0;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : "";
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            if (path == null)
                return;
            File.WriteAllLines(path, Values.Select(v =>
                (v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + v.Key + "\t" +
                Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene with that build index replaces the loaded one at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.RequestLoad(sceneBuildIndex);
        }

        public static void LoadScene(string sceneName)
        {
            EngineLoop.RequestLoad(sceneName);
        }
    }
}
