/*
 * Hands out one environment's enemy prefabs by EnemyType. The indexer maps each of the six enum
 * values to its own serialized field, so a lookup is a single switch with no search.
 */
using System;
using UnityEngine;

/// <summary>
/// The enemy prefabs of one environment, loaded from Resources. A slot may be empty.
/// </summary>
public class EnemyCollectionData : ScriptableObject
{
    [SerializeField]
    private GameObject brute;

    [SerializeField]
    private GameObject flower;

    [SerializeField]
    private GameObject flyer;

    [SerializeField]
    private GameObject bigBrute;

    [SerializeField]
    private GameObject bigFlower;

    [SerializeField]
    private GameObject bigFlyer;

    /// <summary>
    /// The indexer is read-only. A new EnemyType value needs its own field and case here, or a
    /// lookup of it throws.
    /// </summary>
    public GameObject this[EnemyType _type]
    {
        get
        {
            switch (_type)
            {
                case EnemyType.Brute:
                    return brute;
                case EnemyType.Flower:
                    return flower;
                case EnemyType.Flyer:
                    return flyer;
                case EnemyType.BigBrute:
                    return bigBrute;
                case EnemyType.BigFlower:
                    return bigFlower;
                case EnemyType.BigFlyer:
                    return bigFlyer;
                default:
                    // Reached only by a value outside the six named ones, such as (EnemyType)6
                    // cast from an integer.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
