using UnityEngine;

/// <summary>
/// The girl in battle; a swap mid-battle takes the new girl's stats, keeping the share of health
/// and stamina left.
/// </summary>
public class BPlayerAgent : MonoBehaviour
{
    private const float chargeDelay = 0.15f;
    private const float fullChargeTime = 1f;
    private const float perfectBlockTime = 0.2f;
    private const float counterTime = 1f;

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

    private PPG girl;
    private BaseStats stats;
    private StaminaData staminaData;
    private ComboData[] comboData;
    private int comboStep;
    private float stamina, lastStaminaUse, attackTime, chargeTime, lastAttackEnd, blockStart, counterUntil;
    private bool attackHeld, attackLanded, attackQueued, blockDown;

    private ComboData combo
    {
        get { return comboData[comboStep]; }
    }

    private bool isBlocking
    {
        get { return blockDown && !IsStunned && (!IsAttacking || attackTime >= combo.ReallowBlockingPercent * combo.HoldAttackDuration); }
    }

    private void Awake()
    {
        setGirl(PlayerManager.GetActiveGirl());
    }

    private void setGirl(PPG _girl)
    {
        float healthPart = stats == null ? 1f : Health / MaxHealth;
        float staminaPart = stats == null ? 1f : stamina / stats.MaxStamina;
        bool bubbles = _girl == PPG.Bubbles, buttercup = _girl == PPG.Buttercup;
        girl = _girl;
        stats = bubbles ? DesignValues.Bubbles.BaseStats : buttercup ? DesignValues.Buttercup.BaseStats : DesignValues.Blossom.BaseStats;
        staminaData = bubbles ? DesignValues.Bubbles.StaminaData : buttercup ? DesignValues.Buttercup.StaminaData : DesignValues.Blossom.StaminaData;
        comboData = bubbles ? DesignValues.Bubbles.ComboData : buttercup ? DesignValues.Buttercup.ComboData : DesignValues.Blossom.ComboData;
        MaxHealth = stats.MaxHealth;
        Health = healthPart * MaxHealth;
        stamina = staminaPart * stats.MaxStamina;
    }

    private bool owns(AbiltyType _ability)
    {
        return PlayerManager.Instance.GetAcquiredStatForGirl(girl)[_ability];
    }

    private void Update()
    {
        if (girl != PlayerManager.GetActiveGirl())
            setGirl(PlayerManager.GetActiveGirl());
        if (IsAttacking)
            updateAttack();
        if (stamina < stats.MaxStamina && Time.time - lastStaminaUse >= staminaData.FillCooldownTime && !BTutorialManager.Instance.PauseStaminaFill)
        {
            setStamina(Mathf.Min(stamina + Time.deltaTime * (isBlocking ? staminaData.FillRateWhileBlocking : staminaData.FillRatePerSecond), stats.MaxStamina));
            IsStunned &= stamina < stats.MaxStamina;
        }
    }

    /// <summary>
    /// With Charge Attack owned, a held press charges until released: a full charge hits three
    /// times as hard.
    /// </summary>
    private void updateAttack()
    {
        if (attackHeld && attackTime == 0f && owns(AbiltyType.ChargeAttack))
        {
            chargeTime += Time.deltaTime;
            IsCurrentlyCharging = chargeTime >= chargeDelay;
            return;
        }
        IsCurrentlyCharging = false;
        attackTime += Time.deltaTime;
        if (!attackLanded && attackTime >= combo.AttackLandFrame / 30f)
        {
            attackLanded = true;
            hit();
        }
        if (attackTime >= combo.HoldAttackDuration)
        {
            IsAttacking = false;
            lastAttackEnd = Time.time;
            if (attackQueued)
                startAttack();
        }
    }

    private void hit()
    {
        if (!BattleManager.InBattle)
            return;
        float charge = Mathf.Clamp01((chargeTime - chargeDelay) / fullChargeTime);
        bool counter = Time.time < counterUntil;
        counterUntil = 0f;
        BattleManager.EnemyPartyLead.UpdateHealthAndUpdateUI(-stats.AttackDamage * combo.DamageModifier * (1f + 2f * charge) * (counter ? 2f : 1f), counter || charge >= 1f);
        HandleSuccessfulAttack?.Invoke();
    }

    /// <summary>
    /// A tap during an attack before EarlyTimingPercent of it is lost; a later one starts the next
    /// step as this one ends.
    /// </summary>
    public void OnAttackDown()
    {
        attackHeld = true;
        attackQueued = IsAttacking && attackTime >= combo.EarlyTimingPercent * combo.HoldAttackDuration;
        if (!IsAttacking)
            startAttack();
    }

    private void startAttack()
    {
        attackQueued = false;
        if (IsStunned)
            return;
        comboStep = Time.time - lastAttackEnd <= combo.LateTimingDuration ? (comboStep + 1) % (comboData.Length - (owns(AbiltyType.BiggerCombo) ? 0 : 2)) : 0;
        IsAttacking = true;
        attackLanded = false;
        attackTime = chargeTime = 0f;
        spendStamina(staminaData.Attack);
    }

    public void OnAttackUp()
    {
        attackHeld = false;
    }

    public void SetBlock(bool _down)
    {
        if (_down && !blockDown)
            blockStart = Time.time;
        blockDown = _down;
    }

    /// <summary>
    /// A block pays the damage in stamina; a perfect one (pressed just before) cancels it and,
    /// with Counter owned, makes the next hit critical.
    /// </summary>
    public void TakeHit(float _damage)
    {
        if (!isBlocking)
            UpdateHealthAndUpdateUI(-_damage);
        else if (Time.time - blockStart > perfectBlockTime || BTutorialManager.InTutorial && !BTutorialManager.Instance.AllowPerfectBlockInTutorial)
            spendStamina(_damage);
        else if (owns(AbiltyType.Counter))
        {
            counterUntil = Time.time + counterTime;
            if (!BTutorialManager.ShownCounterAttackTutorial)
                BTutorialManager.PaueForCounterAttack();
        }
    }

    private void spendStamina(float _cost)
    {
        lastStaminaUse = Time.time;
        setStamina(Mathf.Max(stamina - _cost, 0f));
        IsStunned |= stamina <= 0f;
    }

    private void setStamina(float _stamina)
    {
        stamina = _stamina;
        BPlayerInput.Instance.SetStaminaFill(stamina / stats.MaxStamina);
    }

    /// <summary>
    /// Adds _change to the health and shows it.
    /// </summary>
    public void UpdateHealthAndUpdateUI(float _change)
    {
        Health = Mathf.Clamp(Health + _change, 0f, MaxHealth);
        BPlayerInput.Instance.ShowHealthChange(_change, transform.position, false);
    }

    /// <summary>
    /// Shows the stamina bar as empty.
    /// </summary>
    public void FakeZeroOutStamina()
    {
        BPlayerInput.Instance.SetStaminaFill(0f);
    }
}
