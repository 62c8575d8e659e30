/// <summary>
/// A girl's fixed stats; what she buys on the upgrade screen is in AcquiredStats.
/// </summary>
public class BaseStats
{
    public readonly float MaxHealth;
    public readonly float MaxStamina;
    public readonly float AttackDamage;

    public BaseStats(float _maxHealth, float _maxStamina, float _attackDamage)
    {
        MaxHealth = _maxHealth;
        MaxStamina = _maxStamina;
        AttackDamage = _attackDamage;
    }
}
