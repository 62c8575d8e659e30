using UnityEngine;

/// <summary>
/// The enemy's brain: while its enemy leads a battle it attacks every few seconds, unless paused.
/// </summary>
public class BTutorialAI : MonoBehaviour
{
    private BEnemyAgent agent;
    private float untilAttack;

    /// <summary>
    /// While true the enemy only attacks when the tutorial makes it.
    /// </summary>
    public bool PauseAI { get; set; }

    private void Awake()
    {
        agent = GetComponent<BEnemyAgent>();
    }

    private void Update()
    {
        if (!BattleManager.InBattle || BattleManager.EnemyPartyLead != agent)
            untilAttack = Random.Range(2f, 4f);
        else if (!PauseAI && !agent.IsAIPaused && (untilAttack -= Time.deltaTime) <= 0f)
        {
            agent.OnAttackPressed();
            untilAttack = Random.Range(2f, 4f);
        }
    }
}
