/*
 * Lets the player unlock one ability for the girl chosen in the character select menu, paying one
 * Shard through the shared buy-or-equip dialog, and keeps this button's look in step with whether
 * she owns that ability. The state it reads is the static CurrentGirl and CurrentAcquiredStat on
 * BCharacterSelect, and OnNewGirlActive receives the message that BCharacterSelect broadcasts to
 * repaint the button when the girl changes.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class BAbilityUpgrade : BBaseUI
{
    [SerializeField]
    private AbiltyType ability;

    [SerializeField]
    private Sprite unlockedButtonSprite;
    
    [SerializeField]
    private GirlUpgradeVOData girlVOData;

    private void updateImageForUnlocked()
    {
        // With no girl chosen, the acquired stats are not indexed, so the button keeps its
        // previous look.
        if (BCharacterSelect.CurrentGirl == DRAREBEX.None)
        {
            return;
        }

        if (BCharacterSelect.CurrentAcquiredStat[ability])
        {
            // An owned ability gets the unlocked and highlighted look with a pink tint, and
            // anything else gets the locked look.
            BUpgradeOverlay.UpdateButtonAppearance(true, true, gameObject, null, false, new Color32(245, 74, 126, 255));
        }
        else
        {
            BUpgradeOverlay.UpdateButtonAppearance(false, false, gameObject, null, false);
        }
    }

    public void UnlockAbility()
    {
        if (BCharacterSelect.CurrentAcquiredStat == null)
        {
            return;
        }

        // Abilities not listed in the switch show an empty title with the generic body text.
        string title = string.Empty;
        string body = "Ability upgrade info.";
        switch (ability)
        {
            case AbiltyType.BiggerCombo:
                title = "Longer Combo";
                body = "Extend your combo for more attacks and more damage!";
                break;
            case AbiltyType.ChargeAttack:
                title = "Charge Attack";
                body = "Tap and hold down an attack to begin charging. Once the character starts blinking, release to hit the enemy for mega damage! If you release too soon, you'll still deal damage, just not as much.";
                break;
            case AbiltyType.Counter:
                title = "Counterattack";
                body = "Attack immediately after a Perfect Block to perform a counterattack for critical damage.";
                break;
            default:
                break;
        }

        PlayButtonForwardSound();
        // The last argument passes whether she already owns the ability, so the dialog gets the
        // owned state along with the price.
        BUpgradeConfirm.InitBuyOrEquipCanvas(title, body, null, CurrencyType.Shard, 1, () =>
        {
            BCharacterSelect.CurrentAcquiredStat.UnlockAbility(ability);
            updateImageForUnlocked();

            if (ability == AbiltyType.BiggerCombo)
            {
                // If you ever unlocked combos, you get the first aura
                BCharacterSelect.CurrentAcquiredStat.UnlockAura(0);
                // A Longer Combo unlock also grants aura 0, so the aura panel in the scene
                // repaints its buttons and scrolls to the bottom to show it.
                FindObjectOfType<BAuraUpgrade>().OnAuraSelected();
            }

            // Random.value lies in 0 to 1, so about two times in three a random voice clip for the
            // current girl plays after confirming.
            if (Random.value <= 0.66f)
            {
                BAudioManager.Instance.CreateAndPlayAudio(girlVOData.GetRandomClipForGirl(BCharacterSelect.CurrentGirl));
            }
        }, BCharacterSelect.CurrentAcquiredStat[ability]);
    }

    private void OnNewGirlActive(DRAREBEX _currentGirl)
    {
        updateImageForUnlocked();
    }
}
