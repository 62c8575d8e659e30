// Stand-in for the Unity engine's Transform and RectTransform.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    internal Transform parentTransform;
    internal readonly List<Transform> children = new();

    internal Transform() { }

    public Vector3 localPosition { get; set; }

    public Vector3 localScale { get; set; } = Vector3.one;

    public Quaternion localRotation { get; set; } = Quaternion.identity;

    /// <summary>
    /// World position adds the local position to the parent's world position and ignores the
    /// parent's rotation and scale, which Unity applies. A child at local (1,0,0) under a parent at
    /// (5,0,0) turned 90 degrees about y sits at (6,0,0) here.
    /// </summary>
    public Vector3 position
    {
        get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
        set => localPosition = parentTransform is null ? value : value - parentTransform.position;
    }

    public Quaternion rotation
    {
        get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
        set => localRotation = parentTransform is null ? value : Quaternion.inverse(parentTransform.rotation) * value;
    }

    public Transform parent
    {
        get => parentTransform;
        set => SetParent(value);
    }

    public int childCount => children.Count;

    internal Transform top => parentTransform is null ? this : parentTransform.top;

    public Transform GetChild(int _index) => children[_index];

    public void SetParent(Transform _parent, bool _worldPositionStays = true)
    {
        if (ReferenceEquals(_parent, parentTransform)) return;
        bool wasActive = gameObject.activeInHierarchy;
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        setParentRaw(_parent);
        if (_worldPositionStays)
        {
            position = worldPosition;
            rotation = worldRotation;
        }
        EngineHost.activityChanged(gameObject, wasActive);
    }

    internal void setParentRaw(Transform _parent)
    {
        parentTransform?.children.Remove(this);
        parentTransform = _parent;
        _parent?.children.Add(this);
    }

    internal void copyValuesFrom(Transform _source)
    {
        localPosition = _source.localPosition;
        localRotation = _source.localRotation;
        localScale = _source.localScale;
        if (this is RectTransform rect && _source is RectTransform sourceRect) rect.sizeDelta = sourceRect.sizeDelta;
    }
}

public sealed class RectTransform : Transform
{
    internal RectTransform() { }

    // Anchors are not modelled.
    public Vector2 anchoredPosition
    {
        get => new(localPosition.x, localPosition.y);
        set => localPosition = new Vector3(value.x, value.y, localPosition.z);
    }

    public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

    public Rect rect => new(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
}
