using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps used objects to hand them out again.
/// </summary>
public class ObjectPool
{
    private readonly GameObject prefab;
    private readonly Transform parent;
    private readonly Stack<GameObject> free = new Stack<GameObject>();

    public ObjectPool(GameObject _prefab, Transform _parent)
    {
        prefab = _prefab;
        parent = _parent;
    }

    public GameObject Get()
    {
        GameObject obj = free.Count > 0 ? free.Pop() : Object.Instantiate(prefab, parent);
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Gives _object back to the pool.
    /// </summary>
    public void Release(GameObject _object)
    {
        _object.SetActive(false);
        free.Push(_object);
    }
}
