using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen black image, on a canvas kept across scene loads, to black or to clear.
/// </summary>
public static class BScreenFade
{
    private const float sceneFadeTime = 0.5f;

    private static Image screen;

    /// <summary>
    /// Fades from the image's current alpha to _alpha (1 is full black), then calls _onDone.
    /// </summary>
    public static void StartFadeToBlack(float _time, bool _unscaledTime, Action _onDone, float _alpha)
    {
        fade(_alpha, _time, _unscaledTime, _onDone);
    }

    /// <summary>
    /// Starts at _alpha and fades to clear, then calls _onDone.
    /// </summary>
    public static void StartFadeToClear(float _time, bool _unscaledTime, Action _onDone, float _alpha)
    {
        getScreen().color = new Color(0f, 0f, 0f, _alpha);
        fade(0f, _time, _unscaledTime, _onDone);
    }

    /// <summary>
    /// Stops the running fades where they are, without calling their callbacks.
    /// </summary>
    public static void StopAllFades()
    {
        getScreen().DOKill();
    }

    /// <summary>
    /// Fades to black, loads _scene, then fades the new scene in.
    /// </summary>
    public static void FadeToScene(string _scene, bool _unscaledTime)
    {
        StartFadeToBlack(sceneFadeTime, _unscaledTime, delegate()
        {
            SceneManager.LoadScene(_scene);
            StartFadeToClear(sceneFadeTime, _unscaledTime, delegate() { }, 1f);
        }, 1f);
    }

    private static void fade(float _alpha, float _time, bool _unscaledTime, Action _onDone)
    {
        getScreen().DOFade(_alpha, _time).SetUpdate(_unscaledTime).OnComplete(_onDone.Invoke);
    }

    private static Image getScreen()
    {
        if (screen == null)
        {
            GameObject canvas = new GameObject("ScreenFadeCanvas", typeof(RectTransform));
            UnityEngine.Object.DontDestroyOnLoad(canvas);
            GameObject image = new GameObject("ScreenFade", typeof(RectTransform));
            image.transform.SetParent(canvas.transform, false);
            ((RectTransform)image.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            screen = image.AddComponent<Image>();
            screen.color = Color.clear;
        }
        return screen;
    }
}
