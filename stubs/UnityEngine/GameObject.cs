// Stand-in for the Unity engine's GameObject: a named list of components, transform first.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool activeFlag = true;
    internal bool assetRoot;
    internal bool dontDestroyOnLoad;

    public GameObject(string _name, params Type[] _components)
    {
        name = _name;
        attach(new Transform());
        EngineHost.register(this);
        foreach (Type type in _components)
            AddComponent(type);
    }

    public Transform transform => (Transform)components[0];

    // Also what is parented under an asset root afterwards.
    internal bool isAsset => transform.top.gameObject.assetRoot;

    public bool activeSelf => activeFlag;

    public bool activeInHierarchy => activeFlag && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool _value)
    {
        if (activeFlag == _value) return;
        bool wasActive = activeInHierarchy;
        activeFlag = _value;
        EngineHost.activityChanged(this, wasActive);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    // A RectTransform replaces the transform.
    public Component AddComponent(Type _componentType)
    {
        if (_componentType == typeof(RectTransform)) makeRectTransform();
        if (_componentType == typeof(RectTransform) || _componentType == typeof(Transform)) return transform;
        Component component = (Component)Activator.CreateInstance(_componentType, true);
        attach(component);
        if (component is Behaviour behaviour) EngineHost.componentAdded(behaviour);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();


    public T GetComponentInChildren<T>(bool _includeInactive = false) => GetComponentsInChildren<T>(_includeInactive).FirstOrDefault();

    public T[] GetComponentsInChildren<T>(bool _includeInactive = false)
    {
        List<T> found = new();
        collectInChildren(_includeInactive, found);
        return found.ToArray();
    }

    public T GetComponentInParent<T>()
    {
        for (Transform current = transform; current is not null; current = current.parent)
        {
            if (current.gameObject.activeInHierarchy && current.gameObject.GetComponent<T>() is T found) return found;
        }
        return default;
    }

    public void SendMessage(string _methodName, object _value = null)
    {
        if (!activeInHierarchy) return;
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            EngineHost.sendMessage(behaviour, _methodName, _value);
    }

    public void BroadcastMessage(string _methodName, object _value = null)
    {
        if (!activeInHierarchy) return;
        SendMessage(_methodName, _value);
        foreach (Transform child in transform.children.ToArray())
            child.gameObject.BroadcastMessage(_methodName, _value);
    }

    internal void attach(Component _component)
    {
        _component.owner = this;
        components.Add(_component);
    }

    internal void makeRectTransform()
    {
        Transform old = transform;
        if (old is RectTransform) return;
        RectTransform rect = new() { owner = this };
        rect.copyValuesFrom(old);
        rect.children.AddRange(old.children);
        foreach (Transform child in rect.children)
            child.parentTransform = rect;
        rect.parentTransform = old.parentTransform;
        if (old.parentTransform is not null)
        {
            List<Transform> siblings = old.parentTransform.children;
            siblings[siblings.IndexOf(old)] = rect;
        }
        components[0] = rect;
        old.destroyed = true;
    }

    private void collectInChildren<T>(bool _includeInactive, List<T> _found)
    {
        if (!_includeInactive && !activeInHierarchy) return;
        _found.AddRange(components.OfType<T>());
        foreach (Transform child in transform.children)
            child.gameObject.collectInChildren(_includeInactive, _found);
    }
}
