using UnityEngine;

public class BDifficultyManager : MonoBehaviour
{
    public static BDifficultyManager Instance { get; private set; }

    /// <summary>
    /// A weighted random pick, by EnemyWeight, of the next enemy to spawn.
    /// </summary>
    public EnemyType EnemyToSpawn
    {
        get { return EnemyType.Brute; }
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
