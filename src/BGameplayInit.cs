using System.Collections;
using UnityEngine;

/// <summary>
/// Sets up the Gameplay scene and starts the run; it must be in that scene.
/// </summary>
public class BGameplayInit : MonoBehaviour
{
    [SerializeField]
    private GameObject playerPrefab;

    /// <summary>
    /// One per FriendlyMonsterType, in its order.
    /// </summary>
    [SerializeField]
    private GameObject[] friendlyMonsterPrefabs;

    private static bool scorePersisted;
    private static ulong progressAtRunStart;

    /// <summary>
    /// The regular rooms entered this run.
    /// </summary>
    public static uint Score
    {
        get { return (uint)(PlayerManager.GlobalProgressUnclamped - progressAtRunStart); }
    }

    /// <summary>
    /// Keeps the run's score across the reload into the next environment.
    /// </summary>
    public static void PersistScore()
    {
        scorePersisted = true;
    }

    /// <summary>
    /// The world is built in the environment of the player's progress as the scene starts.
    /// </summary>
    private void Awake()
    {
        EnvironmentManager.UpdateCurrentEnvironment();
        if (!scorePersisted)
        {
            progressAtRunStart = PlayerManager.GlobalProgressUnclamped;
        }
        scorePersisted = false;
    }

    /// <summary>
    /// A new save has no girl yet: the player picks the first one before the run starts.
    /// </summary>
    private IEnumerator Start()
    {
        if (PlayerManager.GetActiveGirl() == PPG.None)
        {
            BGirlSelectOverlay.Open();
        }
        while (PlayerManager.GetActiveGirl() == PPG.None || BWorldMapDragger.Instance.CurrentRoom == null)
        {
            yield return null;
        }

        GameObject player = Instantiate(playerPrefab, BWorldMapDragger.Instance.transform);
        player.transform.localPosition = Vector3.left * BWorldMapGenerator.AgentOffset;
        BattleManager.PlayerPartyLead = player.GetComponent<BPlayerAgent>();

        FriendlyMonsterType? monster = PlayerManager.Instance.CurrentFriendlyMonster;
        BPlayerAgent.FmInstance = monster.HasValue ? Instantiate(friendlyMonsterPrefabs[(int)monster.Value], player.transform) : null;
    }
}
