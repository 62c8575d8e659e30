using UnityEngine;

/// <summary>
/// Keeps used objects to hand them out again.
/// </summary>
public class ObjectPool
{
    /// <summary>
    /// Gives _object back to the pool.
    /// </summary>
    public void Release(GameObject _object)
    {
    }
}
