/*
 * Picks the enemy to spawn by weight. Awake sets the scene's one instance and OnDestroy clears it,
 * and each read of EnemyToSpawn draws again from the serialized EnemyWeight.
 */
using System;
using UnityEngine;

public class BDifficultyManager : MonoBehaviour
{
    public static BDifficultyManager Instance { get; private set; }

    [SerializeField]
    private EnemyWeight weights;

    /// <summary>
    /// A weighted random pick, by EnemyWeight, of the next enemy to spawn; a type weighing 0 never
    /// comes.
    /// </summary>
    public EnemyType EnemyToSpawn
    {
        get
        {
            EnemyType[] types = (EnemyType[])Enum.GetValues(typeof(EnemyType));
            float total = 0f;
            foreach (EnemyType type in types)
            {
                total += weights[type];
            }

            // With weights 1, 0, 3 in enum order, the total is 4. A pick of 2.5 passes the first
            // type, leaving 1.5, skips the zero, and stops on the third.
            float pick = UnityEngine.Random.Range(0f, total);
            // Brute comes back only when no type weighs more than 0.
            EnemyType result = EnemyType.Brute;
            foreach (EnemyType type in types)
            {
                if (weights[type] > 0f)
                {
                    result = type;
                    if (pick < weights[type])
                    {
                        break;
                    }
                    pick -= weights[type];
                }
            }
            return result;
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
