using System.Collections;
using UnityEngine;

/// <summary>
/// An enemy in battle.
/// </summary>
public class BEnemyAgent : MonoBehaviour
{
    [SerializeField] private float maxHealth;
    [SerializeField] private float damage;
    [SerializeField] private int goldYield;

    private float health;
    private float untilAttack;
    private bool aiPaused;
    private BTutorialAI tutorialAI;
    private Coroutine attack;

    private void Awake()
    {
        health = maxHealth;
        tutorialAI = GetComponent<BTutorialAI>();
    }

    /// <summary>
    /// Leading a battle, it attacks every few seconds unless paused.
    /// </summary>
    private void Update()
    {
        if (!BattleManager.InBattle || BattleManager.EnemyPartyLead != this)
            untilAttack = Random.Range(2f, 4f);
        else if (!aiPaused && !(tutorialAI != null && tutorialAI.PauseAI) && (untilAttack -= Time.deltaTime) <= 0f)
        {
            OnAttackPressed();
            untilAttack = Random.Range(2f, 4f);
        }
    }

    /// <summary>
    /// Starts an attack; its hit lands just under 1 s later, inside the tutorial's block windows.
    /// Ignored while one is on its way.
    /// </summary>
    public void OnAttackPressed()
    {
        if (attack == null)
            attack = StartCoroutine(doAttack());
    }

    private IEnumerator doAttack()
    {
        yield return new WaitForSeconds(0.95f);
        attack = null;
        if (BattleManager.InBattle)
            BattleManager.PlayerPartyLead.TakeHit(damage);
    }

    public void SetAIPause(bool _paused)
    {
        aiPaused = _paused;
    }

    /// <summary>
    /// Adds _change to the health and shows it; at no health the battle is won.
    /// </summary>
    public void UpdateHealthAndUpdateUI(float _change, bool _critical = false)
    {
        health = Mathf.Clamp(health + _change, 0f, maxHealth);
        BPlayerInput.Instance.ShowHealthChange(_change, transform.position, _critical);
        if (health <= 0f)
            BattleManager.OnEnemyDefeated(this);
    }

    /// <summary>
    /// How many coins the enemy drops when defeated.
    /// </summary>
    public int GetGoldYield()
    {
        return goldYield;
    }
}
