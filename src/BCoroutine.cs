using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs delayed actions on an object of its own that survives scene loads, so an action still
/// runs after the object that asked for it is gone.
/// </summary>
public class BCoroutine : MonoBehaviour
{
    private static BCoroutine instance = null;

    private static BCoroutine Instance
    {
        get
        {
            if (instance == null)
                instance = SingletonScriptGenerator.Create<BCoroutine>();

            return instance;
        }
    }

    /// <summary>
    /// Waits in scaled time, so the wait stops while the game is paused.
    /// </summary>
    public static void WaitAndPerform(Action _action, float _time)
    {
        Instance.StartCoroutine(waitAndPerform(_action, new WaitForSeconds(_time)));
    }

    public static void WaitAndPerformRealtime(Action _action, float _time)
    {
        Instance.StartCoroutine(waitAndPerform(_action, new WaitForSecondsRealtime(_time)));
    }

    private static IEnumerator waitAndPerform(Action _action, object _wait)
    {
        yield return _wait;
        _action();
    }

    private void OnDestroy()
    {
        instance = null;
    }
}
