/*
 * Exercises the Upgrades scene. start unlocks the given girls and sets the shard count before the
 * scene loads, and buy clicks an item then its confirm button. The tests check costs, unlocked
 * flags, which aura or friendly monster is equipped and what survives a reload of the save.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class UpgradesTests
{
    private static PlayerManager player => PlayerManager.Instance;

    private static void start(uint _shards, params PPG[] _girls)
    {
        World.Start("Upgrades", () =>
        {
            foreach (PPG girl in _girls)
            {
                PlayerManager.UnlockGirl(girl);
            }
            player.Shards = _shards;
        });
        EngineHost.Run(1f);
    }

    private static void buy(string _button)
    {
        Program.click(_button);
        Program.click("ConfirmButton");
        EngineHost.Run(1f);
    }

    private static GameObject find(string _name) => EngineHost.SceneObjects.First(_go => _go.name == _name);

    [Fact]
    public void ArrowsSkipLockedGirlsAndSaveTheActiveOne()
    {
        start(0, PPG.Blossom, PPG.Buttercup);
        // With Bubbles locked, one right arrow shows Buttercup. The choice is already saved, since
        // Load reads Buttercup back.
        Program.click("RightArrow");
        EngineHost.Run(1f);
        Assert.Equal(1f, find("ButtercupImage").GetComponent<Image>().color.a);
        SaveLoadManager.Load();
        Assert.Equal(PPG.Buttercup, PlayerManager.GetActiveGirl());

        Program.click("FriendlyMonstersTab");
        EngineHost.Run(1f);
        // onClick is invoked directly because the arrow is hidden on the friendly monsters tab,
        // and even so the active girl doesn't change.
        find("RightArrow").GetComponent<Button>().onClick.Invoke();
        Assert.False(find("RightArrow").activeInHierarchy);
        Assert.Equal(PPG.Buttercup, PlayerManager.GetActiveGirl());
    }

    [Fact]
    public void LongerComboCostsAShardAndGivesTheFirstAura()
    {
        // One shard buys the longer combo, which also unlocks aura 0 and leaves 0 shards.
        start(1, PPG.Blossom);
        buy("LongerComboButton");
        AcquiredStats stats = player.BlossomAcquiredStats;
        Assert.True(stats[AbiltyType.BiggerCombo] && stats.UnlockedAuras[0]);
        Assert.Equal(0u, player.Shards);

        Program.click("ChargeAttackButton");
        // With no shards the confirm text says there aren't enough, and confirming buys nothing.
        Assert.Contains("not enough", find("ConfirmCost").GetComponent<TextMeshProUGUI>().text);
        Program.click("ConfirmButton");
        Assert.False(stats[AbiltyType.ChargeAttack]);
        Assert.Equal(0u, player.Shards);
    }

    [Fact]
    public void AnAuraNeedsChargeAttackThenCosts150Shards()
    {
        // With 151 shards, Aura1 is refused until charge attack is bought. After that, charge
        // attack and the 150-shard aura together spend all 151, and the new aura is equipped with
        // the marker moved under its button.
        start(151, PPG.Blossom);
        buy("Aura1");
        AcquiredStats stats = player.BlossomAcquiredStats;
        Assert.False(stats.UnlockedAuras[1]);
        Assert.Equal(151u, player.Shards);

        buy("ChargeAttackButton");
        buy("Aura1");
        Assert.True(stats.UnlockedAuras[1]);
        Assert.Equal(1, stats.EquippedAuraIndex);
        Assert.Equal(0u, player.Shards);
        Assert.Same(find("Aura1").transform, find("AuraEquipped").transform.parent);
    }

    [Fact]
    public void ASkinIsBoughtEquippedMovedAndUnequipped()
    {
        start(500, PPG.Blossom);
        Program.click("FriendlyMonstersTab");
        EngineHost.Run(1f);
        // Brawler and Patch together use all 500 shards. Each buy equips the new monster and moves
        // the marker under it.
        buy("Brawler");
        Assert.True(player.UnlockedFighters[0]);
        Assert.Equal(FriendlyMonsterType.Fighter, player.CurrentFriendlyMonster);

        buy("Patch");
        Assert.Equal(0u, player.Shards);
        Assert.Equal(FriendlyMonsterType.Medic, player.CurrentFriendlyMonster);
        Assert.Same(find("Patch").transform, find("FMEquipped").transform.parent);

        // Buying the equipped skin again unequips it: no monster, skin index -1 and the marker
        // hidden.
        buy("Patch");
        Assert.Null(player.CurrentFriendlyMonster);
        Assert.Equal(-1, player.CurrentFriendlyMonsterSkinIndex);
        Assert.False(find("FMEquipped").activeSelf);
    }

    [Fact]
    public void PurchasesSurviveASaveAndANewLoad()
    {
        // 401 shards cover charge attack, Aura3 and Goldie exactly, and Goldie is unlocked as
        // patron 2.
        start(401, PPG.Blossom);
        buy("ChargeAttackButton");
        buy("Aura3");
        Program.click("FriendlyMonstersTab");
        EngineHost.Run(1f);
        buy("Goldie");

        // After a load and a fresh scene, the same aura, patron and empty shard count must show.
        SaveLoadManager.Load();
        SceneManager.LoadScene("Upgrades");
        EngineHost.Run(1f);
        Assert.Same(find("Aura3").transform, find("AuraEquipped").transform.parent);
        Assert.True(player.UnlockedPatrons[2] && player.CurrentFriendlyMonsterSkinIndex == 2);
        Assert.Equal(0u, player.Shards);
    }

    [Fact]
    public void ADamagedOrMissingSavedValueLoadsAsItsDefault()
    {
        start(0);
        // "lots" doesn't parse, so shards fall back to 0. Auras=1 reads as aura 0 unlocked and
        // aura 1 locked, InTutorial is read, and the missing notifications key leaves
        // notifications allowed.
        System.IO.File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "save.txt"), "Shards=lots\nBlossom.Auras=1\nInTutorial=False\n");
        SaveLoadManager.Load();
        Assert.Equal(0u, player.Shards);
        Assert.True(player.BlossomAcquiredStats.UnlockedAuras[0] && !player.BlossomAcquiredStats.UnlockedAuras[1]);
        Assert.False(BTutorialManager.InTutorial);
        Assert.True(GameNotifications.AllowNotifications);
    }
}
