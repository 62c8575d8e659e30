using UnityEngine;

/// <summary>
/// Runs a battle between the player's and the enemy's party leads.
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
    /// Null outside a battle.
    /// </summary>
    public static BPlayerAgent PlayerPartyLead { get; private set; }
    public static BEnemyAgent EnemyPartyLead { get; private set; }

    public static void OnEnemyDefeated(BEnemyAgent _enemy) { CurrentGameState = GameState.Navigation; }
}
