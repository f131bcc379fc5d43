// Stands in for the parts of Unity that SelectManager calls, and the few that the start needs to do
// Unity's part. Unity itself is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        // Nothing to do: the stand-in destroys nothing on a scene load.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class Component : Object { }

    public class MonoBehaviour : Component { }

    public class Sprite : Object { }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) { activeSelf = value; }
        public T AddComponent<T>() where T : Component, new() { T component = new T(); components.Add(component); return component; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // Kept in memory, read at first use from PlayerPrefs.txt in the working folder (key=value a
    // line) and written back there by Save.
    public static class PlayerPrefs
    {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;
        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void Save() { File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value)); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene last loaded; mainScene is an engine scene of the game and is not written.
        public static string loadedScene;
        public static void LoadScene(string sceneName) { Debug.Log("LoadScene: " + sceneName); loadedScene = sceneName; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    public class Image : Component { public Sprite sprite; }
}
