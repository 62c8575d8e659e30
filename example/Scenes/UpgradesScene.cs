// The host's part: the "Upgrades" scene as Unity would load it, built in code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class UpgradesScene
{
    public static void Build()
    {
        AudioClip forward = new AudioClip("ButtonForward", 0.3f);
        GirlUpgradeVOData vo = ScriptableObject.CreateInstance<GirlUpgradeVOData>();
        foreach (string girl in new[] { "blossom", "bubbles", "buttercup" })
        {
            Set(vo, girl + "Clips", new[] { new AudioClip(girl + "Yay") });
        }
        Transform canvas = MakeUI("UpgradesCanvas", null, 960, 540).transform;
        Transform overlay = MakeUI("UpgradeOverlay", canvas).transform;
        Button[] tabs = new[] { "StatsTab", "FriendlyMonstersTab", "SpecialAttacksTab" }.Select((_n, _i) => MakeButton(_n, overlay, null, 600 * _i - 600, 450)).ToArray();

        Transform select = MakeUI("CharacterSelect", overlay).transform;
        Func<string, Image> hidden = _n => { Image image = MakeImage(_n + "Image", select, -500, 0, _n); image.color = new Color(1f, 1f, 1f, 0f); return image; };
        Button left = MakeButton("LeftArrow", select, null, -800);
        Button right = MakeButton("RightArrow", select, null, -200);
        GameObject view = MakeUI("Scroller", select, 400, 0, 800, 600);
        GameObject section = MakeUI("UpdateSection", view.transform, 0, 0, 800, 1000);
        BUpgradeScrollRect scroller = Add<BUpgradeScrollRect>(view, "content", section.transform);
        string[] abilities = { "LongerCombo", "ChargeAttack", "Counter" };
        for (int i = 0; i < 3; i++)
        {
            Button button = MakeButton(abilities[i] + "Button", section.transform, null, 250 * i - 250, 300);
            button.onClick.AddListener(Add<BAbilityUpgrade>(button.gameObject, "ability", (AbiltyType)i, "girlVOData", vo, "buttonForwardSound", forward).UnlockAbility);
        }
        GameObject auras = MakeUI("Auras", section.transform, 0, -200);
        Button[] auraButtons = Enumerable.Range(0, 4).Select(_i => MakeButton("Aura" + _i, auras.transform, null, 200 * _i - 300)).ToArray();
        Array.ForEach(auraButtons, _b => MakeImage("Icon", _b.transform));
        Add<BAuraUpgrade>(auras, "scroller", scroller, "equippedPfx", inactive(MakeUI("AuraEquipped", auras.transform)), "selectable", auraButtons,
            "auraSprites", sprites(PlayerEquipsManager.Auras.Values), "costText", MakeText("AuraCost", section.transform), "girlVOData", vo, "buttonForwardSound", forward);
        BCharacterSelect characterSelect = Add<BCharacterSelect>(select.gameObject, "scroller", scroller, "navButtons", new[] { left, right }, "updateSection", section,
            "nameTag", MakeText("NameTag", select, "", -500, -300), "drarebexImages", new[] { "Blossom", "Bubbles", "Buttercup" }.Select(hidden).ToArray(),
            "fmImages", new[] { hidden("FriendlyMonster") }, "saImage", hidden("SpecialAttack"), "buttonForwardSound", forward);
        left.onClick.AddListener(characterSelect.MoveLeft);
        right.onClick.AddListener(characterSelect.MoveRight);

        GameObject fmPage = MakeUI("FriendlyMonsters", overlay, 400);
        GameObject grid = MakeUI("FMGrid", fmPage.transform);
        MakeImage("Icon", MakeButton("FMCell", grid.transform, null, -100, 250).transform);
        Add<BFriendlyMonsterPurchase>(grid, "fmSprites", sprites(PlayerEquipsManager.FriendlyMonsters.Values), "equippedPfx", inactive(MakeUI("FMEquipped", fmPage.transform)),
            "costText", MakeText("FMCost", fmPage.transform, "", 0, 400), "buttonForwardSound", forward);
        Add<CellNames>(grid);
        MakeButton("Play", canvas, Add<BUpgradeOverlay>(overlay.gameObject, "tabButtons", tabs, "tabPages", new[] { view, fmPage }).GoToGameplay, 800, -450);

        GameObject confirmRoot = MakeUI("UpgradeConfirm", canvas);
        Transform box = MakeUI("ConfirmCanvas", confirmRoot.transform).transform;
        BUpgradeConfirm confirm = Add<BUpgradeConfirm>(confirmRoot, "canvas", inactive(box.gameObject), "title", MakeText("ConfirmTitle", box),
            "body", MakeText("ConfirmBody", box), "icon", MakeImage("ConfirmIcon", box), "cost", MakeText("ConfirmCost", box));
        MakeButton("ConfirmButton", box, confirm.Confirm);
        MakeButton("CancelButton", box, confirm.Cancel);
    }

    private static GameObject inactive(GameObject _go)
    {
        _go.SetActive(false);
        return _go;
    }

    private static Sprite[] sprites(IEnumerable<ShopItem[]> _items)
    {
        return _items.SelectMany(_i => _i).Select(_i => new Sprite(_i.Name)).ToArray();
    }

    /// <summary>
    /// Names each grid cell after its monster, without spaces, for `click`.
    /// </summary>
    private class CellNames : MonoBehaviour
    {
        private void LateUpdate()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                FMShopItem[] skins = PlayerEquipsManager.FriendlyMonsters[(FriendlyMonsterType)(i / 6)];
                if (i % 6 < skins.Length)
                {
                    transform.GetChild(i).name = skins[i % 6].Name.Replace(" ", "");
                }
            }
            enabled = false;
        }
    }
}
