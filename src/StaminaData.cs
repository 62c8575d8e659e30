/*
 * A mutable set of four stamina values: the attack value, the refill cooldown and the normal and
 * blocking fill rates.
 */
using UnityEngine;

public class StaminaData {
    public float Attack;
    public float FillCooldownTime;
    public float FillRatePerSecond;
    public float FillRateWhileBlocking;

    public StaminaData(float _attack, float _fillCooldownTime, float _fillRatePerSecond, float _fillRateWhileBlocking) {
        Attack = _attack;
        FillCooldownTime = _fillCooldownTime;
        FillRatePerSecond = _fillRatePerSecond;
        FillRateWhileBlocking = _fillRateWhileBlocking;
    }
}
