// Stand-in for the Unity engine: time, input, the application, saved preferences, resources, sound
// and scene loading, as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        // The frame's length, set by the host.
        public static float deltaTime;
    }

    public enum KeyCode { Escape }

    // Set by the host for one frame at a time.
    public static class Input
    {
        static readonly bool[] down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        // Stand-in only: the host's input for the next frame.
        public static void SetMouse(int button, bool isDown, float x, float y)
        {
            (isDown ? down : up)[button] = true;
            mousePosition = new Vector3(x, y, 0f);
        }

        public static void SetKeyDown(KeyCode key) { keys.Add(key); }

        internal static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
            keys.Clear();
        }
    }

    public enum SystemLanguage { Unknown, Korean }

    public static class Application
    {
        // Stand-in only: set by Quit; the host ends when it sees it.
        public static bool quitRequested;

        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.Unknown; }
        }

        public static void Quit() { quitRequested = true; }
    }

    // Kept in a file in the current folder, one "key=value" a line, so values last between runs.
    public static class PlayerPrefs
    {
        const string FILE = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(FILE))
                foreach (string line in File.ReadAllLines(FILE))
                {
                    int at = line.IndexOf('=');
                    if (at > 0) values[line.Substring(0, at)] = line.Substring(at + 1);
                }
            return values;
        }

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value.ToString(CultureInfo.InvariantCulture);
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FILE, lines);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // A prefab that the host registered under the path, else a text file under the output
        // folder's Resources/, named by the path without its extension.
        public static Object Load(string path, Type type = null)
        {
            if (Host.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            return files.Length == 0 ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(files[0]) };
        }
    }

    public class AudioClip : Object
    {
    }

    // Nothing is heard; what plays is kept.
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        // Stand-in only: the last one-shot.
        public AudioClip lastOneShot;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
    }

    // No sign-in or leaderboard service is reached from here: each call writes what was asked and
    // calls back with false.
    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser { get; } = new SocialPlatforms.LocalUser();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Social: ReportScore " + score + " " + board);
            callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Social: ReportProgress " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture));
            callback(false);
        }

        public static void ShowAchievementsUI() { Console.WriteLine("Social: ShowAchievementsUI"); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("Social: Authenticate");
            callback(false);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    // Empty: here so that the namespace the scripts name exists.
    public class GameCenterPlatform
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }
    }
}
