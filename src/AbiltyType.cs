/// <summary>
/// Abilities a girl can own; AcquiredStats holds one bit for each.
/// </summary>
public enum AbiltyType
{
    BiggerCombo,
    ChargeAttack,
    Counter
}
