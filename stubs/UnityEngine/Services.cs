// A stand-in for the Unity engine, which is not to be had here: the player's services (log,
// application, stored preferences, window), the Animator, and cameras as a list of names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static bool runInBackground { get; set; }
    // What Quit and OpenURL did, for the start and the tests to see.
    public static bool hasQuit { get; internal set; }
    public static string openedURL { get; internal set; }

    public static void Quit()
    {
        Debug.Log("Application.Quit");
        hasQuit = true;
    }

    public static void OpenURL(string url)
    {
        Debug.Log("Application.OpenURL " + url);
        openedURL = url;
    }
}

// Kept in one file, a line a key, so that a later run sees them; each reads back only as the type it was stored as.
public static class PlayerPrefs
{
    static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "UnityEngineStandIn", "PlayerPrefs.txt");
    static Dictionary<string, object> prefs;

    // Tests point this at a file of their own; setting it reads the file anew.
    public static string filePath
    {
        get => path;
        set
        {
            path = value;
            prefs = null;
        }
    }

    static Dictionary<string, object> Prefs
    {
        get
        {
            if (prefs == null)
            {
                prefs = new Dictionary<string, object>();
                foreach (string[] entry in File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 3)) : new string[0][])
                    prefs[entry[0]] = entry[1] == "int" ? int.Parse(entry[2]) : entry[2];
            }
            return prefs;
        }
    }

    static void Save(string key, object value)
    {
        if (value == null)
            Prefs.Remove(key);
        else
            Prefs[key] = value;
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllLines(path, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value));
    }

    public static string GetString(string key, string defaultValue) => Prefs.GetValueOrDefault(key) is string value ? value : defaultValue;
    public static int GetInt(string key, int defaultValue) => Prefs.GetValueOrDefault(key) is int value ? value : defaultValue;
    public static void SetString(string key, string value) => Save(key, value);
    public static void SetInt(string key, int value) => Save(key, value);
    public static void DeleteKey(string key) => Save(key, null);
}

public struct Resolution
{
    public int width, height;
}

public static class Screen
{
    public static int width { get; private set; }
    public static int height { get; private set; }
    public static bool fullScreen { get; private set; }
    // The stand-in display.
    public static Resolution currentResolution { get; } = new Resolution { width = 1920, height = 1080 };

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
        fullScreen = fullscreen;
    }
}

public class Animator : Component
{
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
    string state = "Closed";

    public bool GetBool(string name) => bools.GetValueOrDefault(name);
    public void SetBool(string name, bool value) => bools[name] = value;
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

    // The stand-in's controller: in "Open" after an update in which "IsOpen" is true.
    internal void Tick() => state = GetBool("IsOpen") ? "Open" : "Closed";
}

public struct AnimatorStateInfo
{
    readonly string state;

    internal AnimatorStateInfo(string state) => this.state = state;

    public bool IsName(string name) => name == state;
}

public class CanvasGroup : Component
{
    public bool blocksRaycasts { get; set; } = true;
    public bool interactable { get; set; } = true;
}

public class Sprite : Object
{
}

public class Texture : Object
{
}

// A camera is a name; there is no picture.
public struct WebCamDevice
{
    public WebCamDevice(string name) => this.name = name;

    public string name { get; }
}

public class WebCamTexture : Texture
{
    // The attached cameras, which the start sets.
    public static WebCamDevice[] devices { get; set; } = new WebCamDevice[0];

    public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
    {
        this.deviceName = deviceName;
        this.requestedWidth = requestedWidth;
        this.requestedHeight = requestedHeight;
        this.requestedFPS = requestedFPS;
    }

    public string deviceName { get; }
    public int requestedWidth { get; }
    public int requestedHeight { get; }
    public float requestedFPS { get; }
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}
