/*
 * Shows the aura buttons for the chosen girl, each of which opens the shared buy-or-equip dialog
 * to buy an aura for 150 Shards or to equip an owned one at no cost. Button index i lines up with
 * entry i of the girl's list in PlayerEquipsManager.Auras and with bit i of UnlockedAuras, and
 * each aura's sprite is matched by name. refreshList repaints every button from the girl's
 * acquired stats. It runs after a confirmed purchase, when BAbilityUpgrade calls OnAuraSelected,
 * and on a girl change once the scroller is back at the top.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class BAuraUpgrade : BBaseUI
{
    [SerializeField]
    private BUpgradeScrollRect scroller;

    [SerializeField]
    private GameObject equippedPfx;

    [SerializeField]
    private Button[] selectable;

    [SerializeField]
    private Sprite[] auraSprites;

    [SerializeField]
    private TMPro.TextMeshProUGUI costText;

    [SerializeField]
    private GirlUpgradeVOData girlVOData;

    protected override void Start()
    {
        // The price shown here must agree with the 150 charged in onAuraClicked.
        costText.text = string.Format("Auras\t\t\t        {0}", 150u);

        for (int i = 0; i < selectable.Length; i++)
        {
            Button btn = selectable[i];
            // A for loop shares one variable across its iterations, so each listener captures a
            // copy and gets its own index rather than the final value of i.
            int curInd = i;
            btn.onClick.AddListener(() =>
            {
                onAuraClicked(btn, curInd);
            });
        }
    }

    private void onAuraClicked(Button _self, int _selfIndex)
    {
        if (BCharacterSelect.CurrentAcquiredStat == null)
        {
            return;
        }

        PlayButtonForwardSound();
        string extraInfo = string.Empty;
        bool extraCond = false;
        // Without Charge Attack, a red note is added to the description, and the same flag is
        // folded into the equipped flag given to the dialog.
        if (!BCharacterSelect.CurrentAcquiredStat[AbiltyType.ChargeAttack])
        {
            extraInfo = "\n\n<color=\"red\">Requires Charge Attack.</color>";
            extraCond = true;
        }

        bool unlockedAlready = BCharacterSelect.CurrentAcquiredStat.UnlockedAuras.Get(_selfIndex);
        // An owned aura costs 0 Coins and an unowned one costs 150 Shards; for example, with bit 2
        // set, button 2 is priced at Coin 0.
        CurrencyType buyWith = unlockedAlready ? CurrencyType.Coin : CurrencyType.Shard;
        uint cost = unlockedAlready ? 0u : 150u;

        bool selectedCurrentlyEquipped = extraCond || (BCharacterSelect.CurrentAcquiredStat.EquippedAuraIndex == _selfIndex);

        ShopItem[] currGirlArray = PlayerEquipsManager.Auras[BCharacterSelect.CurrentGirl];
        ShopItem currAuraInfo = currGirlArray[_selfIndex];
        // Single throws unless exactly one sprite carries the aura's name, so every aura name
        // needs exactly one matching sprite.
        Sprite auraSprite = auraSprites.Single(arg => arg.name == currAuraInfo.Name);

        BUpgradeConfirm.InitBuyOrEquipCanvas(currAuraInfo.Name, string.Format("{0}\n{1}", currAuraInfo.Description, extraInfo), auraSprite, buyWith, cost, () =>
        {
            // Confirming both unlocks and equips the aura at this index before CheckAllAuras runs.
            BCharacterSelect.CurrentAcquiredStat.UnlockedAuras.Set(_selfIndex, true);
            BCharacterSelect.CurrentAcquiredStat.EquippedAuraIndex = _selfIndex;
            BGameCenterManager.CheckAllAuras();

            // The index was just set to a button index, so the list is repainted unless the stat
            // reports -1.
            if (BCharacterSelect.CurrentAcquiredStat.EquippedAuraIndex != -1)
            {
                refreshList();
            }

            if (Random.value <= 0.66f)
            {
                BAudioManager.Instance.CreateAndPlayAudio(girlVOData.GetRandomClipForGirl(BCharacterSelect.CurrentGirl));
            }

        }, selectedCurrentlyEquipped);
    }

    /// <summary>
    /// BAbilityUpgrade calls this after the Longer Combo unlock so that the granted aura comes into
    /// view.
    /// </summary>
    public void OnAuraSelected()
    {
        refreshList();
        scroller.SetToBottom();
    }

    private void refreshList()
    {
        if (BCharacterSelect.CurrentAcquiredStat == null)
        {
            return;
        }

        ShopItem[] currGirlArray = PlayerEquipsManager.Auras[BCharacterSelect.CurrentGirl];

        for (int i = 0; i < selectable.Length; i++)
        {
            bool unlockedAlready = BCharacterSelect.CurrentAcquiredStat.UnlockedAuras.Get(i);

            // The search includes the button's own Image and inactive children, so the loop below
            // skips the button image and gives the aura sprite only to the children, keeping the
            // button background.
            Image[] images = selectable[i].GetComponentsInChildren<Image>(true);
            Image buttonImage = selectable[i].GetComponent<Image>();
            
            ShopItem currAuraInfo = currGirlArray[i];
            Sprite auraSprite = auraSprites.Single(arg => arg.name == currAuraInfo.Name);
            foreach (Image image in images)
            {
                if (image != buttonImage)
                {
                    image.sprite = auraSprite;
                }
            }
            // Ownership and a match with EquippedAuraIndex pick the look, so at most one button
            // shows the equipped effect.
            BUpgradeOverlay.UpdateButtonAppearance(unlockedAlready, i == BCharacterSelect.CurrentAcquiredStat.EquippedAuraIndex, selectable[i].gameObject, equippedPfx);
        }
    }

    private void enableScrollIfAuraUnlocked()
    {
        if (BCharacterSelect.CurrentAcquiredStat != null)
        {
            // Scrolling is on only while the girl has an aura unlocked; with no girl selected, the
            // scroller is left as it is.
            scroller.enabled = BCharacterSelect.CurrentAcquiredStat.AuraUnlocked;
        }
    }

    /// <summary>
    /// Scrolls to the top first, then refreshes the list for the new girl and re-enables scrolling
    /// if she owns an aura.
    /// </summary>
    private void OnNewGirlActive(DRAREBEX _currentGirl)
    {
        scroller.SetToTop(() =>
        {
            refreshList();
            enableScrollIfAuraUnlocked();
        });
    }
}
