/*
 * An immutable set of one combo step's animation number, timing, blocking, landing frame and
 * damage values, fixed at construction.
 */
using UnityEngine;

public class ComboData {
    public readonly int ComboAttackAnimNum;
    public readonly float HoldAttackDuration;
    public readonly float EarlyTimingPercent;
    public readonly float LateTimingDuration;
    public readonly float ReallowBlockingPercent;
    public readonly int AttackLandFrame;
    public readonly float DamageModifier;

    /// <summary>
    /// Arguments map to fields in order with no validation, so valid ranges are whatever callers
    /// pass.
    /// </summary>
    public ComboData(int _comboAninNum, float _holdAttackDuration, float _earlyTimingPercent, float _lateTimingDuration, float _reallowBlockingPercent, int _attackLandFrame, float _damageModifer) {
        ComboAttackAnimNum = _comboAninNum;
        HoldAttackDuration = _holdAttackDuration;
        EarlyTimingPercent = _earlyTimingPercent;
        LateTimingDuration = _lateTimingDuration;
        ReallowBlockingPercent = _reallowBlockingPercent;
        AttackLandFrame = _attackLandFrame;
        DamageModifier = _damageModifer;
    }
}
