using System;
using UnityEngine;

/// <summary>
/// A range set in the inspector; each read draws a new value from it.
/// </summary>
[Serializable]
public class RandomRangedValue
{
    [SerializeField]
    private float min;

    [SerializeField]
    private float max;

    public RandomRangedValue(float _min, float _max)
    {
        min = _min;
        max = _max;
    }

    /// <summary>
    /// Both bounds can come out: a range of 3 to 5 gives 3, 4 or 5.
    /// </summary>
    public int intValue
    {
        get { return UnityEngine.Random.Range(Mathf.RoundToInt(min), Mathf.RoundToInt(max) + 1); }
    }

    public float floatValue
    {
        get { return UnityEngine.Random.Range(min, max); }
    }
}
