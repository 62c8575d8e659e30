// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour.
using System.Collections;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject owner;

    public GameObject gameObject => owner;

    public Transform transform => owner.transform;

    public T GetComponent<T>() => owner.GetComponent<T>();

    public T GetComponentInChildren<T>(bool _includeInactive = false) => owner.GetComponentInChildren<T>(_includeInactive);

    public T[] GetComponentsInChildren<T>(bool _includeInactive = false) => owner.GetComponentsInChildren<T>(_includeInactive);

    public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

    public void SendMessage(string _methodName, object _value = null) => owner.SendMessage(_methodName, _value);
}

public class Behaviour : Component
{
    internal bool enabledSelf = true;
    internal bool awoken;
    // OnEnable ran and OnDisable has not since.
    internal bool live;
    internal bool started;

    public bool enabled
    {
        get => enabledSelf;
        set
        {
            if (enabledSelf == value) return;
            enabledSelf = value;
            EngineHost.enabledChanged(this);
        }
    }
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator _routine) => EngineHost.startCoroutine(this, _routine);

    public void StopCoroutine(Coroutine _routine)
    {
        // Any behaviour stops it here, while Unity stops it only through the behaviour that
        // started it.
        if (_routine is not null) _routine.running = false;
    }

    public void StopAllCoroutines() => EngineHost.stopCoroutines(this);
}
