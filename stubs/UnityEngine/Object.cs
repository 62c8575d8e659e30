// Stand-in for the Unity engine's Object: names, cloning, deferred destruction, destroyed equals null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

public class Object
{
    private string objectName = string.Empty;
    internal bool destroyed;

    public string name
    {
        get => this is Component component ? component.gameObject.name : objectName;
        set
        {
            if (this is Component component) component.gameObject.name = value;
            else objectName = value;
        }
    }

    public static T Instantiate<T>(T _original) where T : Object => (T)clone(_original, null, false);

    public static T Instantiate<T>(T _original, Transform _parent) where T : Object => (T)clone(_original, _parent, false);

    public static T Instantiate<T>(T _original, Transform _parent, bool _worldPositionStays) where T : Object => (T)clone(_original, _parent, _worldPositionStays);

    public static void Destroy(Object _obj) => EngineHost.queueDestroy(_obj);

    public static T FindObjectOfType<T>() where T : Object => EngineHost.findAll<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() where T : Object => EngineHost.findAll<T>().ToArray();

    public static void DontDestroyOnLoad(Object _target)
    {
        GameObject target = _target as GameObject ?? (_target as Component)?.gameObject;
        if (target is not null) target.transform.top.gameObject.dontDestroyOnLoad = true;
    }

    public static bool operator ==(Object _a, Object _b)
    {
        bool aNull = _a is null || _a.destroyed;
        bool bNull = _b is null || _b.destroyed;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(_a, _b);
    }

    public static bool operator !=(Object _a, Object _b) => !(_a == _b);

    private static Object clone(Object _original, Transform _parent, bool _worldPositionStays)
    {
        if (_original == null) throw new ArgumentException("The Object you want to instantiate is null.");
        Dictionary<Object, Object> map = new();
        GameObject source = _original as GameObject ?? (_original as Component)?.gameObject;
        if (source is null)
        {
            Object copy = (Object)Activator.CreateInstance(_original.GetType(), true);
            copyFields(_original, copy, map);
            copy.name = _original.name + "(Clone)";
            return copy;
        }

        GameObject root = cloneHierarchy(source, map);
        root.name = source.name + "(Clone)";
        foreach (KeyValuePair<Object, Object> pair in map)
        {
            if (pair.Key is Component && pair.Key is not Transform) copyFields(pair.Key, pair.Value, map);
        }

        Vector3 position = source.transform.position;
        Quaternion rotation = source.transform.rotation;
        root.transform.setParentRaw(_parent);
        if (_parent is null || _worldPositionStays)
        {
            root.transform.position = position;
            root.transform.rotation = rotation;
        }
        EngineHost.activateTree(root);
        return map[_original];
    }

    private static GameObject cloneHierarchy(GameObject _source, Dictionary<Object, Object> _map)
    {
        GameObject copy = new(_source.name);
        if (_source.transform is RectTransform) copy.makeRectTransform();
        copy.activeFlag = _source.activeSelf;
        copy.transform.copyValuesFrom(_source.transform);
        _map[_source] = copy;
        _map[_source.transform] = copy.transform;
        for (int i = 1; i < _source.components.Count; i++)
        {
            Component component = _source.components[i];
            Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
            copy.attach(componentCopy);
            if (component is Behaviour behaviour) ((Behaviour)componentCopy).enabledSelf = behaviour.enabledSelf;
            _map[component] = componentCopy;
        }
        foreach (Transform child in _source.transform.children)
            cloneHierarchy(child.gameObject, _map).transform.setParentRaw(copy.transform);
        return copy;
    }

    // What Unity serializes: public and [SerializeField] fields, plus UnityEvents.
    private static void copyFields(Object _source, Object _target, Dictionary<Object, Object> _map)
    {
        const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (Type type = _source.GetType(); type != typeof(Object); type = type.BaseType)
        {
            foreach (FieldInfo field in type.GetFields(flags))
            {
                // A UnityEvent field is copied here even when it is private and not marked
                // [SerializeField], whereas Unity's serializer does not carry such a field over to
                // the clone.
                if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute))
                    && (field.IsPublic || field.IsDefined(typeof(SerializeField)) || typeof(UnityEvent).IsAssignableFrom(field.FieldType)))
                    field.SetValue(_target, remap(field.GetValue(_source), _map));
            }
        }
    }

    /// <summary>
    /// Any value other than an engine object, a UnityEvent, or an array or List of engine objects
    /// comes back as the same reference. A public int[] or List&lt;string&gt; field is then shared
    /// by the original and the clone, whereas Unity's Instantiate gives the clone its own copy.
    /// </summary>
    private static object remap(object _value, Dictionary<Object, Object> _map)
    {
        if (_value is Object reference) return _map.TryGetValue(reference, out Object mapped) ? mapped : reference;
        if (_value is UnityEvent unityEvent) return unityEvent.copyWith(_map);
        Type type = _value?.GetType();
        if (_value is Array array && typeof(Object).IsAssignableFrom(type.GetElementType()))
        {
            Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
            for (int i = 0; i < array.Length; i++)
                copy.SetValue(remap(array.GetValue(i), _map), i);
            return copy;
        }
        if (_value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)
            && typeof(Object).IsAssignableFrom(type.GetGenericArguments()[0]))
        {
            IList copy = (IList)Activator.CreateInstance(type);
            foreach (object item in list)
                copy.Add(remap(item, _map));
            return copy;
        }
        return _value;
    }
}
