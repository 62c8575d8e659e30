using UnityEngine;

/// <summary>
/// The girl in battle.
/// </summary>
public class BPlayerAgent : MonoBehaviour
{
    public delegate void OnSuccessfulAttack();

    /// <summary>
    /// Raised each time an attack hits.
    /// </summary>
    public event OnSuccessfulAttack HandleSuccessfulAttack;

    /// <summary>
    /// The equipped friendly monster spawned beside the player, or null.
    /// </summary>
    public static GameObject FmInstance { get; set; }

    public float MaxHealth { get; private set; }
    public float Health { get; private set; }

    /// <summary>
    /// True while out of stamina, until the bar refills.
    /// </summary>
    public bool IsStunned { get; private set; }
    public bool IsAttacking { get; private set; }
    public bool IsCurrentlyCharging { get; private set; }

    /// <summary>
    /// Adds _change to the health and shows it.
    /// </summary>
    public void UpdateHealthAndUpdateUI(float _change)
    {
    }

    /// <summary>
    /// Shows the stamina bar as empty.
    /// </summary>
    public void FakeZeroOutStamina()
    {
    }
}
