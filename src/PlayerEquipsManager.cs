/*
 * Defines the shop's catalogue as two static tables, one keyed by girl and one by friendly-monster
 * class. PlayerManager sizes its purchase state from their array lengths each time a player is
 * constructed. An item's position in its array is its place in the save, because SaveLoadManager
 * stores each class's unlocked skins as a string of '0' and '1' in this order. Appending an item
 * keeps old saves readable, since readBits leaves bits past a shorter saved string off. Reordering
 * or removing items moves saved unlocks onto other items. The classes hold 6, 5, 4, 5 and 3 skins.
 */
using System.Collections.Generic;

/// <summary>
/// Everything on sale in the upgrade screen. Names are unique, since each item's sprite is found
/// by its name.
/// </summary>
public static class PlayerEquipsManager
{
    /// <summary>
    /// Only the three girls are keys, so Auras[PPG.None] throws KeyNotFoundException. Each girl's
    /// array length, four here, is passed to her AcquiredStats when PlayerManager is constructed.
    /// </summary>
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
                new FMShopItem("Brawler", FriendlyMonsterType.Fighter, "A scrappy friend for the road."),
                new FMShopItem("Scrapper", FriendlyMonsterType.Fighter, "A scrappy friend for the road."),
                new FMShopItem("Bruiser", FriendlyMonsterType.Fighter, "A scrappy friend for the road."),
                new FMShopItem("Slugger", FriendlyMonsterType.Fighter, "A scrappy friend for the road."),
                new FMShopItem("Smasher", FriendlyMonsterType.Fighter, "A scrappy friend for the road."),
                new FMShopItem("Champ", FriendlyMonsterType.Fighter, "A scrappy friend for the road."),
            }
        },
        {
            FriendlyMonsterType.Medic, new FMShopItem[]
            {
                new FMShopItem("Patch", FriendlyMonsterType.Medic, "A caring friend for the road."),
                new FMShopItem("Bandage", FriendlyMonsterType.Medic, "A caring friend for the road."),
                new FMShopItem("Tonic", FriendlyMonsterType.Medic, "A caring friend for the road."),
                new FMShopItem("Remedy", FriendlyMonsterType.Medic, "A caring friend for the road."),
                new FMShopItem("Nurse Nibbles", FriendlyMonsterType.Medic, "A caring friend for the road."),
            }
        },
        {
            FriendlyMonsterType.Coach, new FMShopItem[]
            {
                new FMShopItem("Whistle", FriendlyMonsterType.Coach, "A cheerful friend for the road."),
                new FMShopItem("Trainer", FriendlyMonsterType.Coach, "A cheerful friend for the road."),
                new FMShopItem("Sarge", FriendlyMonsterType.Coach, "A cheerful friend for the road."),
                new FMShopItem("Cheer", FriendlyMonsterType.Coach, "A cheerful friend for the road."),
            }
        },
        {
            FriendlyMonsterType.Guard, new FMShopItem[]
            {
                new FMShopItem("Shield", FriendlyMonsterType.Guard, "A sturdy friend for the road."),
                new FMShopItem("Sentry", FriendlyMonsterType.Guard, "A sturdy friend for the road."),
                new FMShopItem("Bulwark", FriendlyMonsterType.Guard, "A sturdy friend for the road."),
                new FMShopItem("Warden", FriendlyMonsterType.Guard, "A sturdy friend for the road."),
                new FMShopItem("Bastion", FriendlyMonsterType.Guard, "A sturdy friend for the road."),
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
