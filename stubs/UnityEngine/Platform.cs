// Stand-in for the Unity engine's Time, Input, Screen, Application, Debug and SerializeField.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Time
{
    internal static double scaledTime;
    internal static double realTime;

    public static float timeScale { get; set; } = 1f;

    public static float deltaTime { get; private set; }

    public static float unscaledDeltaTime { get; private set; }

    public static float time => (float)scaledTime;

    /// <summary>
    /// Frame length comes from EngineHost.FrameSeconds, not, as in Unity, from the measured time of
    /// the frame. A step of 0.02 with timeScale 0.5 gives deltaTime 0.01 and unscaledDeltaTime
    /// 0.02.
    /// </summary>
    internal static void advance()
    {
        unscaledDeltaTime = EngineHost.FrameSeconds;
        deltaTime = EngineHost.FrameSeconds * timeScale;
        realTime += unscaledDeltaTime;
        scaledTime += deltaTime;
    }

    internal static void reset()
    {
        timeScale = 1f;
        deltaTime = unscaledDeltaTime = 0f;
        scaledTime = realTime = 0.0;
    }
}

public enum TouchPhase
{
    Began, Moved, Stationary, Ended, Canceled
}

public struct Touch
{
    public Vector2 position { get; set; }
    public TouchPhase phase { get; set; }
}

public enum KeyCode
{
    Escape = 27
}

public static class Input
{
    internal static Touch[] currentTouches = new Touch[0];
    internal static readonly HashSet<KeyCode> keysDown = new();

    public static Touch[] touches => (Touch[])currentTouches.Clone();

    public static bool GetKeyDown(KeyCode _key) => keysDown.Contains(_key);
}

public static class Screen
{
    public static int width { get; set; } = 1920;
    public static int height { get; set; } = 1080;
}

public enum RuntimePlatform
{
    IPhonePlayer, Android
}

public enum NetworkReachability
{
    NotReachable, ReachableViaLocalAreaNetwork
}

public static class Application
{
    private static string dataPath = Path.Combine(Path.GetTempPath(), "UnityStub");

    public static RuntimePlatform platform { get; set; } = RuntimePlatform.IPhonePlayer;

    public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

    public static string installerName { get; set; }

    // The folder exists when read, as on a device.
    public static string persistentDataPath
    {
        get
        {
            Directory.CreateDirectory(dataPath);
            return dataPath;
        }
        set => dataPath = value;
    }

    /// <summary>
    /// Only prints the address, whereas Unity opens it.
    /// </summary>
    public static void OpenURL(string _url) => EngineHost.Print("url opened: " + _url);
}

public static class Debug
{
    public static void Log(object _message) => EngineHost.Print("log: " + _message);
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}
