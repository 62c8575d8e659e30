using System.Collections.Generic;

/// <summary>
/// Everything on sale in the upgrade screen. Names are unique, since each item's sprite is found
/// by its name.
/// </summary>
public static class PlayerEquipsManager
{
    public static readonly Dictionary<PPG, ShopItem[]> Auras = new Dictionary<PPG, ShopItem[]>
    {
        {
            PPG.Blossom, new ShopItem[]
            {
                new ShopItem("Pink Petals", "A swirl of pink petals."),
                new ShopItem("Rose Flame", "A warm flame of rose light."),
                new ShopItem("Cherry Storm", "A storm of cherry blossoms."),
                new ShopItem("Crimson Heart", "A glowing red heart."),
            }
        },
        {
            PPG.Bubbles, new ShopItem[]
            {
                new ShopItem("Sky Bubbles", "A cloud of sky blue bubbles."),
                new ShopItem("Ocean Breeze", "A cool sea breeze."),
                new ShopItem("Bluebell Glow", "A soft bluebell shine."),
                new ShopItem("Frost Sparkle", "A sparkle of frost."),
            }
        },
        {
            PPG.Buttercup, new ShopItem[]
            {
                new ShopItem("Green Thunder", "A crackle of green lightning."),
                new ShopItem("Jade Spikes", "A ring of jade spikes."),
                new ShopItem("Lime Blaze", "A blazing lime fire."),
                new ShopItem("Emerald Punch", "A burst of emerald light."),
            }
        },
    };

    /// <summary>
    /// At most 6 skins per class, the rows of the upgrade screen's grid.
    /// </summary>
    public static readonly Dictionary<FriendlyMonsterType, FMShopItem[]> FriendlyMonsters = new Dictionary<FriendlyMonsterType, FMShopItem[]>
    {
        {
            FriendlyMonsterType.Fighter, new FMShopItem[]
            {
                new FMShopItem("Brawler", FriendlyMonsterType.Fighter, "Hits the enemy during battle."),
                new FMShopItem("Scrapper", FriendlyMonsterType.Fighter, "Hits the enemy during battle."),
                new FMShopItem("Bruiser", FriendlyMonsterType.Fighter, "Hits the enemy during battle."),
                new FMShopItem("Slugger", FriendlyMonsterType.Fighter, "Hits the enemy during battle."),
                new FMShopItem("Smasher", FriendlyMonsterType.Fighter, "Hits the enemy during battle."),
                new FMShopItem("Champ", FriendlyMonsterType.Fighter, "Hits the enemy during battle."),
            }
        },
        {
            FriendlyMonsterType.Medic, new FMShopItem[]
            {
                new FMShopItem("Patch", FriendlyMonsterType.Medic, "Heals you during battle."),
                new FMShopItem("Bandage", FriendlyMonsterType.Medic, "Heals you during battle."),
                new FMShopItem("Tonic", FriendlyMonsterType.Medic, "Heals you during battle."),
                new FMShopItem("Remedy", FriendlyMonsterType.Medic, "Heals you during battle."),
                new FMShopItem("Nurse Nibbles", FriendlyMonsterType.Medic, "Heals you during battle."),
            }
        },
        {
            FriendlyMonsterType.Coach, new FMShopItem[]
            {
                new FMShopItem("Whistle", FriendlyMonsterType.Coach, "Refills your stamina during battle."),
                new FMShopItem("Trainer", FriendlyMonsterType.Coach, "Refills your stamina during battle."),
                new FMShopItem("Sarge", FriendlyMonsterType.Coach, "Refills your stamina during battle."),
                new FMShopItem("Cheer", FriendlyMonsterType.Coach, "Refills your stamina during battle."),
            }
        },
        {
            FriendlyMonsterType.Guard, new FMShopItem[]
            {
                new FMShopItem("Shield", FriendlyMonsterType.Guard, "Blocks some of the enemy's attacks."),
                new FMShopItem("Sentry", FriendlyMonsterType.Guard, "Blocks some of the enemy's attacks."),
                new FMShopItem("Bulwark", FriendlyMonsterType.Guard, "Blocks some of the enemy's attacks."),
                new FMShopItem("Warden", FriendlyMonsterType.Guard, "Blocks some of the enemy's attacks."),
                new FMShopItem("Bastion", FriendlyMonsterType.Guard, "Blocks some of the enemy's attacks."),
            }
        },
        {
            FriendlyMonsterType.Patron, new FMShopItem[]
            {
                new FMShopItem("Penny", FriendlyMonsterType.Patron, "Throws gold during battle."),
                new FMShopItem("Nickel", FriendlyMonsterType.Patron, "Throws gold during battle."),
                new FMShopItem("Goldie", FriendlyMonsterType.Patron, "Throws gold during battle."),
            }
        },
    };
}
