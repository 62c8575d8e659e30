// Stand-in for the Unity engine's player loop, driven by the host: frames, input, scenes, resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class EngineHost
{
    public const float FrameSeconds = 1f / 30f;

    private const BindingFlags declaredMethods = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    // True while a scene builder runs: new objects wake when it returns.
    internal static bool loading;
    internal static int frameCount;
    internal static string pendingScene;
    internal static readonly Dictionary<string, Object> resources = new();
    private static readonly Dictionary<string, Action> builders = new();
    private static readonly List<GameObject> sceneObjects = new();
    private static readonly List<Coroutine> coroutines = new();
    private static readonly List<Object> destroyQueue = new();
    private static readonly Queue<(int, Touch)> touchEvents = new();
    private static readonly HashSet<KeyCode> pendingKeys = new();
    private static readonly Dictionary<(Type, string), MethodInfo> lifecycleMethods = new();
    private static readonly SortedDictionary<int, Touch> fingers = new();

    public static TextWriter Output { get; set; } = Console.Out;

    public static string ActiveSceneName { get; private set; }

    public static IEnumerable<GameObject> SceneObjects => sceneObjects.Where(o => !o.destroyed && !o.isAsset).ToList();

    public static void Print(string _line) => Output.WriteLine(_line);

    public static void RegisterScene(string _name, Action _builder) => builders[_name] = _builder;
    public static bool HasScene(string _name) => builders.ContainsKey(_name);

    public static void RegisterResource(string _path, Object _asset) => resources[_path] = _asset;

    // What is parented under the root later is part of it. Outside a builder AddComponent wakes at once, so call this first.
    public static void MakeAsset(GameObject _root)
    {
        _root.assetRoot = true;
        sceneObjects.RemoveAll(o => o.isAsset);
    }

    public static void Frame()
    {
        frameCount++;
        Time.advance();
        if (pendingScene != null) loadScene();
        readInput();
        forEachLive(startBehaviour);
        forEachLive(_behaviour => callIfStarted(_behaviour, "Update"));
        foreach (Coroutine coroutine in coroutines.ToArray())
        {
            if (coroutine.running && coroutine.ready) coroutine.advance();
        }
        coroutines.RemoveAll(c => !c.running);
        DG.Tweening.DOTween.Tick(Time.deltaTime, Time.unscaledDeltaTime);
        forEachLive(_behaviour => callIfStarted(_behaviour, "LateUpdate"));
        while (destroyQueue.Count > 0)
        {
            Object[] batch = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object obj in batch)
                destroyNow(obj);
        }
        sceneObjects.RemoveAll(o => o.destroyed || o.isAsset);
        Input.keysDown.Clear();
    }

    public static void Run(float _seconds)
    {
        for (int i = (int)Math.Round(_seconds / (double)FrameSeconds); i > 0; i--)
            Frame();
    }

    // Each touch event takes a frame of its own; a held finger is Stationary. Fingers are numbered from 0.
    public static void TouchDown(Vector2 _pos, int _finger = 0) => touchEvents.Enqueue((_finger, new() { phase = TouchPhase.Began, position = _pos }));

    public static void TouchMove(Vector2 _pos, int _finger = 0) => touchEvents.Enqueue((_finger, new() { phase = TouchPhase.Moved, position = _pos }));

    public static void TouchUp(int _finger = 0) => touchEvents.Enqueue((_finger, new() { phase = TouchPhase.Ended }));

    public static void PressKey(KeyCode _key) => pendingKeys.Add(_key);

    public static void Reset()
    {
        try
        {
            destroyRoots(false);
        }
        finally
        {
            foreach (GameObject obj in sceneObjects.Where(o => !o.isAsset))
            {
                obj.destroyed = true;
                obj.components.ForEach(c => c.destroyed = true);
            }
            sceneObjects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            touchEvents.Clear();
            pendingKeys.Clear();
            Input.keysDown.Clear();
            Input.currentTouches = new Touch[0];
            fingers.Clear();
            loading = false;
            pendingScene = ActiveSceneName = null;
            frameCount = 0;
            Time.reset();
            DG.Tweening.DOTween.Clear();
        }
    }

    internal static void register(GameObject _obj) => sceneObjects.Add(_obj);

    // Destroyed this frame: gone once the frame ends.
    public static bool IsDestroying(Object _obj) => destroyQueue.Contains(_obj);

    internal static void queueDestroy(Object _obj)
    {
        if (_obj is not null && !_obj.destroyed) destroyQueue.Add(_obj);
    }

    internal static IEnumerable<T> findAll<T>() where T : Object
    {
        foreach (GameObject obj in sceneObjects.ToArray())
        {
            if (obj.destroyed || obj.isAsset || !obj.activeInHierarchy) continue;
            foreach (Component component in obj.components.ToArray())
            {
                if (component is T found && !component.destroyed) yield return found;
            }
        }
    }

    internal static void componentAdded(Behaviour _behaviour)
    {
        if (canWake(_behaviour.gameObject)) wake(_behaviour);
    }

    internal static void activityChanged(GameObject _obj, bool _wasActive)
    {
        bool active = _obj.activeInHierarchy;
        if (_wasActive && !active) deactivateTree(_obj);
        else if (!_wasActive && active) activateTree(_obj);
    }

    internal static void activateTree(GameObject _obj)
    {
        if (!canWake(_obj)) return;
        wakeObject(_obj);
        foreach (Transform child in _obj.transform.children.ToArray())
            activateTree(child.gameObject);
    }

    internal static void enabledChanged(Behaviour _behaviour)
    {
        if (_behaviour.awoken && !_behaviour.destroyed && _behaviour.gameObject.activeInHierarchy)
            setLive(_behaviour, _behaviour.enabledSelf);
    }

    internal static Coroutine startCoroutine(MonoBehaviour _owner, IEnumerator _routine)
    {
        if (!_owner.gameObject.activeInHierarchy)
        {
            Print("log: Coroutine couldn't be started because the the game object '" + _owner.name + "' is inactive!");
            return null;
        }
        Coroutine coroutine = new(_owner, _routine);
        coroutines.Add(coroutine);
        coroutine.advance();
        return coroutine;
    }

    internal static void stopCoroutines(MonoBehaviour _owner)
    {
        foreach (Coroutine coroutine in coroutines)
        {
            if (ReferenceEquals(coroutine.owner, _owner)) coroutine.running = false;
        }
    }

    internal static void sendMessage(MonoBehaviour _target, string _methodName, object _value)
    {
        for (Type type = _target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (MethodInfo method in type.GetMethods(declaredMethods))
            {
                int parameterCount = method.GetParameters().Length;
                if (method.Name == _methodName && parameterCount <= 1)
                {
                    method.Invoke(_target, BindingFlags.DoNotWrapExceptions, null, parameterCount == 0 ? null : new[] { _value }, null);
                    return;
                }
            }
        }
    }

    private static bool canWake(GameObject _obj) => !loading && !_obj.isAsset && !_obj.destroyed && _obj.activeInHierarchy;

    private static void setLive(Behaviour _behaviour, bool _live)
    {
        if (_behaviour.live == _live) return;
        _behaviour.live = _live;
        call(_behaviour, _live ? "OnEnable" : "OnDisable");
    }

    private static void wake(Behaviour _behaviour)
    {
        if (!_behaviour.awoken)
        {
            _behaviour.awoken = true;
            call(_behaviour, "Awake");
        }
        if (_behaviour.enabledSelf && !_behaviour.destroyed && _behaviour.gameObject.activeInHierarchy)
            setLive(_behaviour, true);
    }

    private static void wakeObject(GameObject _obj)
    {
        for (int i = 0; i < _obj.components.Count && _obj.activeInHierarchy; i++)
        {
            if (_obj.components[i] is Behaviour behaviour) wake(behaviour);
        }
    }

    private static void deactivateTree(GameObject _obj)
    {
        foreach (Component component in _obj.components.ToArray())
        {
            if (component is Behaviour behaviour) setLive(behaviour, false);
            if (component is MonoBehaviour monoBehaviour) stopCoroutines(monoBehaviour);
        }
        foreach (Transform child in _obj.transform.children.ToArray())
        {
            if (child.gameObject.activeFlag) deactivateTree(child.gameObject);
        }
    }

    private static void destroyRoots(bool _keepDontDestroyOnLoad)
    {
        foreach (GameObject obj in sceneObjects.ToArray())
        {
            if (obj.transform.parentTransform is null && !(_keepDontDestroyOnLoad && obj.dontDestroyOnLoad))
                destroyNow(obj);
        }
    }

    private static void destroyNow(Object _obj)
    {
        // Destroying a Transform is silently ignored here, while Unity refuses it with an error.
        if (_obj is null || _obj.destroyed || _obj is Transform) return;
        if (_obj is GameObject obj)
        {
            if (obj.activeInHierarchy) deactivateTree(obj);
            destroyTree(obj);
            obj.transform.setParentRaw(null);
        }
        else if (_obj is Component component)
        {
            if (component is Behaviour behaviour)
            {
                setLive(behaviour, false);
                if (behaviour.awoken) call(behaviour, "OnDestroy");
            }
            if (component is MonoBehaviour monoBehaviour) stopCoroutines(monoBehaviour);
            component.gameObject.components.Remove(component);
            component.destroyed = true;
        }
        else _obj.destroyed = true;
    }

    // Parents first; an object counts as destroyed once its children are done.
    private static void destroyTree(GameObject _obj)
    {
        foreach (Component component in _obj.components.ToArray())
        {
            if (component is Behaviour behaviour && behaviour.awoken && !behaviour.destroyed)
                call(behaviour, "OnDestroy");
            if (component is MonoBehaviour monoBehaviour) stopCoroutines(monoBehaviour);
        }
        foreach (Transform child in _obj.transform.children.ToArray())
            destroyTree(child.gameObject);
        _obj.components.ForEach(c => c.destroyed = true);
        _obj.destroyed = true;
    }

    private static void loadScene()
    {
        string name = pendingScene;
        pendingScene = null;
        destroyRoots(true);
        sceneObjects.RemoveAll(o => o.destroyed);
        Print("scene loaded: " + name);
        ActiveSceneName = name;
        // A name with no registered builder still tears down the current scene and leaves an empty
        // one under that name, while Unity reports an error and keeps the current scene.
        builders.TryGetValue(name, out Action builder);
        loading = true;
        try
        {
            builder?.Invoke();
        }
        finally
        {
            loading = false;
        }
        foreach (GameObject obj in sceneObjects.ToArray())
        {
            if (canWake(obj)) wakeObject(obj);
        }
    }

    private static void readInput()
    {
        Input.keysDown.Clear();
        Input.keysDown.UnionWith(pendingKeys);
        pendingKeys.Clear();
        foreach ((int finger, Touch held) in fingers.ToArray())
        {
            if (held.phase == TouchPhase.Ended) fingers.Remove(finger);
            else fingers[finger] = held with { phase = TouchPhase.Stationary };
        }
        if (touchEvents.TryDequeue(out (int finger, Touch touch) next))
        {
            bool down = fingers.TryGetValue(next.finger, out Touch held);
            if (next.touch.phase == TouchPhase.Began || down && next.touch.phase == TouchPhase.Moved)
                fingers[next.finger] = next.touch;
            else if (down)
                fingers[next.finger] = held with { phase = TouchPhase.Ended };
        }
        Input.currentTouches = fingers.Values.ToArray();
    }

    private static void forEachLive(Action<MonoBehaviour> _step)
    {
        foreach (GameObject obj in sceneObjects.ToArray())
        {
            foreach (Component component in obj.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.live && !behaviour.destroyed && obj.activeInHierarchy)
                    _step(behaviour);
            }
        }
    }

    private static void startBehaviour(MonoBehaviour _behaviour)
    {
        if (_behaviour.started) return;
        _behaviour.started = true;
        if (call(_behaviour, "Start") is IEnumerator routine) _behaviour.StartCoroutine(routine);
    }

    private static void callIfStarted(MonoBehaviour _behaviour, string _method)
    {
        if (_behaviour.started) call(_behaviour, _method);
    }

    // Found by name on the most-derived type declaring it, private or not.
    private static object call(Behaviour _target, string _method)
    {
        Type targetType = _target.GetType();
        if (!lifecycleMethods.TryGetValue((targetType, _method), out MethodInfo method))
        {
            for (Type type = targetType; method == null && type != typeof(MonoBehaviour) && type != typeof(Behaviour); type = type.BaseType)
                method = type.GetMethod(_method, declaredMethods, null, Type.EmptyTypes, null);
            lifecycleMethods[(targetType, _method)] = method;
        }
        return method?.Invoke(_target, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
