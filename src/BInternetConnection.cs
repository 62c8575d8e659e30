using System;
using System.Collections;
using UnityEngine;

public static class BInternetConnection
{
    /// <summary>
    /// A coroutine that calls _onResult with whether the internet can be reached.
    /// </summary>
    public static IEnumerator IsInternetAvailable(Action<bool> _onResult)
    {
        _onResult(Application.internetReachability != NetworkReachability.NotReachable);
        yield break;
    }
}
