using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a battle between the player's and the enemy's party leads: entering a room with enemies
/// starts one, and the enemy's defeat ends it.
/// </summary>
public class BattleManager : MonoBehaviour
{
    public delegate void OnDefeatEnemy(BEnemyAgent _enemy);

    public static event OnDefeatEnemy HandleDefeatEnemy;

    public static GameState CurrentGameState { get; set; }

    public static bool InBattle
    {
        get { return CurrentGameState == GameState.Battle; }
    }

    /// <summary>
    /// The girl BGameplayInit spawned for this run.
    /// </summary>
    public static BPlayerAgent PlayerPartyLead { get; set; }

    /// <summary>
    /// Null outside a battle.
    /// </summary>
    public static BEnemyAgent EnemyPartyLead { get; private set; }

    private const float preBattleTime = 0.5f;

    private void Awake()
    {
        CurrentGameState = GameState.Navigation;
        EnemyPartyLead = null;
        BWorldMapDragger.HandleEnteredNewRoom += onEnteredRoom;
    }

    private void OnDestroy()
    {
        BWorldMapDragger.HandleEnteredNewRoom -= onEnteredRoom;
    }

    private void onEnteredRoom(RoomNode _room, bool _firstVisit)
    {
        if (_room.Enemies.Count > 0)
        {
            StartCoroutine(startBattle(_room.Enemies[0]));
        }
    }

    private IEnumerator startBattle(BEnemyAgent _enemy)
    {
        CurrentGameState = GameState.PreBattle;
        EnemyPartyLead = _enemy;
        yield return new WaitForSeconds(preBattleTime);
        CurrentGameState = GameState.Battle;
        tellFriendlyMonster("onStartBattle");
    }

    /// <summary>
    /// Called by the enemy when its health reaches 0.
    /// </summary>
    public static void OnEnemyDefeated(BEnemyAgent _enemy)
    {
        HandleDefeatEnemy?.Invoke(_enemy);
        tellFriendlyMonster("onEndBattle");
        BTutorialManager.BattlesSinceStarted++;
        BWorldMapDragger.Instance.CurrentRoom.Enemies.Remove(_enemy);
        Destroy(_enemy.gameObject);
        EnemyPartyLead = null;
        CurrentGameState = GameState.Navigation;
    }

    private static void tellFriendlyMonster(string _message)
    {
        if (BPlayerAgent.FmInstance != null)
        {
            BPlayerAgent.FmInstance.SendMessage(_message);
        }
    }
}
