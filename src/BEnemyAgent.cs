using UnityEngine;

/// <summary>
/// An enemy in battle.
/// </summary>
public class BEnemyAgent : MonoBehaviour
{
    /// <summary>
    /// Starts an attack; its hit lands about 1 s later.
    /// </summary>
    public void OnAttackPressed()
    {
    }

    public void SetAIPause(bool _paused)
    {
    }

    /// <summary>
    /// Adds _change to the health and shows it.
    /// </summary>
    public void UpdateHealthAndUpdateUI(float _change)
    {
    }

    /// <summary>
    /// How many coins the enemy drops when defeated.
    /// </summary>
    public int GetGoldYield()
    {
        return 0;
    }
}
