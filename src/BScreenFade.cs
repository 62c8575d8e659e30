using System;
using UnityEngine;

/// <summary>
/// Fades a full-screen image to black or to clear.
/// </summary>
public class BScreenFade : MonoBehaviour
{
    public static void StartFadeToBlack(float _time, bool _unscaledTime, Action _onDone, float _alpha)
    {
    }

    public static void StartFadeToClear(float _time, bool _unscaledTime, Action _onDone, float _alpha)
    {
    }

    public static void StopAllFades()
    {
    }

    /// <summary>
    /// Fades to black, then loads _scene.
    /// </summary>
    public static void FadeToScene(string _scene, bool _unscaledTime)
    {
    }
}
