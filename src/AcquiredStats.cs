using System;
using System.Collections;

/// <summary>
/// What one girl has bought on the upgrade screen: her abilities and auras.
/// </summary>
public class AcquiredStats
{
    private readonly BitArray abilities = new BitArray(Enum.GetValues(typeof(AbiltyType)).Length);

    /// <summary>
    /// One bit per aura of the girl, in the order of PlayerEquipsManager.Auras.
    /// </summary>
    public readonly BitArray UnlockedAuras;

    /// <summary>
    /// -1 when no aura is equipped.
    /// </summary>
    public int EquippedAuraIndex { get; set; }

    public AcquiredStats(int _auraCount)
    {
        UnlockedAuras = new BitArray(_auraCount);
        EquippedAuraIndex = -1;
    }

    public bool this[AbiltyType _ability]
    {
        get { return abilities.Get(Utilities.GetIndex(_ability)); }
    }

    /// <summary>
    /// True once the girl owns any aura.
    /// </summary>
    public bool AuraUnlocked
    {
        get
        {
            foreach (bool unlocked in UnlockedAuras)
            {
                if (unlocked)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public void UnlockAbility(AbiltyType _ability)
    {
        abilities.Set(Utilities.GetIndex(_ability), true);
    }

    /// <summary>
    /// Owning an aura does not equip it.
    /// </summary>
    public void UnlockAura(int _index)
    {
        UnlockedAuras.Set(_index, true);
    }
}
