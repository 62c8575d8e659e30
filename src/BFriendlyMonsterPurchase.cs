/*
 * Builds a grid of friendly monster skin buttons at start by cloning the first child, with five
 * monster types (c) of up to six skins (r) each. Each button opens the shared buy-or-equip dialog
 * to buy a skin for 250 Shards, or to equip or unequip an owned one. Ownership lives in five
 * BitArrays on PlayerManager, chosen by getArrayFromColumn, while the equipped skin is
 * CurrentFriendlyMonster plus CurrentFriendlyMonsterSkinIndex. The images list stores the buttons
 * in c * 6 + r order, so the old equipped button can be found and repainted when another skin is
 * chosen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BFriendlyMonsterPurchase : BBaseUI
{
    [SerializeField]
    private Sprite[] fmSprites;

    [SerializeField]
    private GameObject equippedPfx;
    
    [SerializeField]
    private TextMeshProUGUI costText;

    /// <summary>
    /// Maps type indices 0 to 4 to their ownership bits and gives null for any other value. The
    /// same c also becomes a FriendlyMonsterType through Utilities.GetEnum, so this order must
    /// agree with that conversion.
    /// </summary>
    private static BitArray getArrayFromColumn(int c)
    {
        BitArray unlockedFm = null;
        switch (c)
        {
            case 0:
                unlockedFm = PlayerManager.Instance.UnlockedFighters;
                break;
            case 1:
                unlockedFm = PlayerManager.Instance.UnlockedMedics;
                break;
            case 2:
                unlockedFm = PlayerManager.Instance.UnlockedCoaches;
                break;
            case 3:
                unlockedFm = PlayerManager.Instance.UnlockedGuards;
                break;
            case 4:
                unlockedFm = PlayerManager.Instance.UnlockedPatrons;
                break;
        }

        return unlockedFm;
    }

    /// <summary>
    /// Marks skin r of type c as owned and shows its button as unlocked and equipped before
    /// CheckAllFMs runs.
    /// </summary>
    private static void unlockSkin(int c, int r, Image image, GameObject _equippedPfx)
    {
        var unlockedFm = getArrayFromColumn(c);
        unlockedFm.Set(r, true);

        BUpgradeOverlay.UpdateButtonAppearance(true, true, image.gameObject, _equippedPfx);

        BGameCenterManager.CheckAllFMs();
    }

    protected override void Start()
    {
        // The price shown here must agree with the 250 charged in the click handler.
        costText.text = string.Format("Friendly Monsters\t\t   {0}", 250u);

        Transform origChild = transform.GetChild(0);
        RectTransform origRect = origChild.GetComponent<RectTransform>();
        // Steps leave a 10% gap between cells; for example, a width of 100 at scale 1 gives 110.
        float xSpacing = origRect.rect.width * 1.1f * origChild.transform.localScale.x;
        float ySpacing = origRect.rect.height * 1.1f * origChild.transform.localScale.y;

        float xOrig = origRect.anchoredPosition.x;
        float xOffset = xOrig;
        float yOffset = origRect.anchoredPosition.y;

        var images = new List<Image>();
        for (int c = 0; c < 5; c++)
        {
            for (int r = 0; r < 6; r++)
            {
                RectTransform myRect;
                // The first cell reuses the original child and every other cell is a clone, so all
                // 30 cells end up in images.
                if (r == 0 && c == 0)
                {
                    myRect = origRect;
                }
                else
                {
                    GameObject cloned = Instantiate(origChild.gameObject, transform, false);
                    myRect = cloned.GetComponent<RectTransform>();
                }
                // The width-based step moves each type down and the height-based step moves each
                // skin across. For example, with both steps at 110, cell c=1, r=2 lands at (xOrig
                // - 52.8 + 220, yOffset - 110).
                myRect.anchoredPosition = new Vector2(xOffset + r * ySpacing, yOffset - c * xSpacing);
                
                Button btn = myRect.GetComponent<Button>();
                Image selfImage = myRect.GetComponent<Image>();
                images.Add(selfImage);

                FMShopItem currFMInfo = null;
                Sprite fmSprite = null;
                // Skins past the length of the type's bit array are hidden. They still sit in
                // images so that c * 6 + r keeps pointing at the right button.
                if (r < getArrayFromColumn(c).Length)
                {
                    Image[] childImages = btn.GetComponentsInChildren<Image>(true); //get images in children too
                    FMShopItem[] currFMArray = PlayerEquipsManager.FriendlyMonsters[Utilities.GetEnum<FriendlyMonsterType>(c)];
                    currFMInfo = currFMArray[r];
                    fmSprite = fmSprites.Single(arg => arg.name == currFMInfo.Name);
                    foreach (Image img in childImages)
                    {
                        if (img != selfImage)
                        {
                            img.sprite = fmSprite;
                        }
                    }

                    FriendlyMonsterType? currFM = PlayerManager.Instance.CurrentFriendlyMonster;
                    // A cell counts as equipped only when both the type index and the skin index
                    // match the stored selection.
                    bool isCurrFM = currFM.HasValue && Utilities.GetIndex(currFM.Value) == c;
                    bool isCurrentSelected = r == PlayerManager.Instance.CurrentFriendlyMonsterSkinIndex && isCurrFM;

                    int closureC = c; int closureR = r;
                    // The equipped state is fixed now, but ownership is read when the zero-delay
                    // callback runs.
                    BCoroutine.WaitAndPerform(() =>
                    {
                        if (isCurrentSelected)
                        {
                            BUpgradeOverlay.UpdateButtonAppearance(true, true, selfImage.gameObject, equippedPfx);
                        }
                        else
                        {
                            BUpgradeOverlay.UpdateButtonAppearance(getArrayFromColumn(closureC).Get(closureR), false, selfImage.gameObject, equippedPfx);
                        }
                    }, 0f);
                }
                else
                {
                    myRect.gameObject.SetActive(false);
                }
                
                //Closure
                int row = r;
                int col = c;
                btn.onClick.AddListener(() =>
                {
                    PlayButtonForwardSound();

                    FriendlyMonsterType fmToSelect = Utilities.GetEnum<FriendlyMonsterType>(col);
                    bool unlockedAlready = getArrayFromColumn(col).Get(row);
                    CurrencyType buyWith = unlockedAlready ? CurrencyType.Coin : CurrencyType.Shard; //Switch to buying with Coins or Shards if it's already unlocked or not
                    // For example, an unowned skin costs 250 Shards, while an owned one is 0
                    // Coins, since the click then only equips or unequips.
                    uint cost = unlockedAlready ? 0u : 250u;
                    bool selectedCurrentlyEquipped = (PlayerManager.Instance.CurrentFriendlyMonster == fmToSelect && PlayerManager.Instance.CurrentFriendlyMonsterSkinIndex == row); //We determine if we're attempting to unequip with this
                    // The order matters: the skin is unlocked first if needed, then the old
                    // equipped button loses its highlight, then the selection is toggled.
                    System.Action action = () =>
                    {
                        //Unlock step
                        if (!unlockedAlready)
                        {
                            unlockSkin(col, row, selfImage, equippedPfx);
                        }

                        //Equip/Unequip step
                        if (PlayerManager.Instance.CurrentFriendlyMonster != null) //If something was already equipped, deselect that skin first.
                        {
                            FriendlyMonsterType? currFM = PlayerManager.Instance.CurrentFriendlyMonster;
                            // For example, type 2 with skin 3 gives 2 * 6 + 3 = 15, which matches
                            // the order in which Start filled images.
                            int i = Utilities.GetIndex(currFM.Value) * 6 + PlayerManager.Instance.CurrentFriendlyMonsterSkinIndex;
                            BUpgradeOverlay.UpdateButtonAppearance(true, false, images[i].gameObject, equippedPfx);
                        }
                        // Clicking the equipped skin clears the selection to null and -1 and hides
                        // the equipped effect.
                        if (selectedCurrentlyEquipped)
                        {
                            PlayerManager.Instance.CurrentFriendlyMonster = null;
                            PlayerManager.Instance.CurrentFriendlyMonsterSkinIndex = -1;
                            BUpgradeOverlay.UpdateButtonAppearance(true, false, selfImage.gameObject, equippedPfx);
                            equippedPfx.SetActive(false);
                        }
                        else
                        {    
                            PlayerManager.Instance.CurrentFriendlyMonster = fmToSelect;
                            PlayerManager.Instance.CurrentFriendlyMonsterSkinIndex = row;     
                            BUpgradeOverlay.UpdateButtonAppearance(true, true, selfImage.gameObject, equippedPfx);
                        }
                    };
                    BUpgradeConfirm.InitBuyOrEquipCanvas(currFMInfo.Name, string.Format("A friendly monster of the <color=#FF5B35FF>{0}</color> class. {1}", currFMInfo.Type, currFMInfo.Description), fmSprite, buyWith, cost, action, false, selectedCurrentlyEquipped);
                });
            }
            // Each type's row starts 0.48 of a step further left than the row before; for example,
            // 52.8 when the step is 110.
            xOffset -= 0.48f * xSpacing;
        }
    }
}
