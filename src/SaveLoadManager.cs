/*
 * Loads and writes every persisted value lazily. The first EnsureLoaded parses the file into a
 * key-to-text dictionary, and apply builds a new PlayerManager and assigns each static setting
 * from it, falling back to a default per key. Save gathers the live values from those same classes
 * and overwrites the whole file, so a value must appear in both Save and apply to survive a
 * restart. Enums are stored by name and bit arrays as strings of '0' and '1'.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps every saved value in one plain-text file of key=value lines, save.txt under
/// Application.persistentDataPath. A missing file or key gives that value's default.
/// </summary>
public static class SaveLoadManager
{
    private const string fileName = "save.txt";

    /// <summary>
    /// The order in which per-girl keys are written and read; None is left out because
    /// GetAcquiredStatForGirl returns null for it.
    /// </summary>
    private static readonly PPG[] girls = { PPG.Blossom, PPG.Bubbles, PPG.Buttercup };

    /// <summary>
    /// Only apply sets it, so Load and SaveDefaultValues both count as loading.
    /// </summary>
    private static bool loaded = false;

    private static string filePath
    {
        get { return Path.Combine(Application.persistentDataPath, fileName); }
    }

    /// <summary>
    /// Loads the save the first time any saved value is read or written.
    /// </summary>
    public static void EnsureLoaded()
    {
        if (!loaded)
            Load();
    }

    /// <summary>
    /// Always reads the file again, replacing every saved value in memory.
    /// </summary>
    public static void Load()
    {
        // With no file the dictionary stays empty and apply sets every default, like
        // SaveDefaultValues but without writing.
        Dictionary<string, string> values = new Dictionary<string, string>();
        if (File.Exists(filePath))
        {
            foreach (string line in File.ReadAllLines(filePath))
            {
                // The first '=' splits, so a value may contain '=' but a key may not: "Coins=120"
                // gives split 5, key "Coins" and value "120"; split > 0 skips lines with no '=' or
                // with an empty key.
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    // A key that appears twice keeps its later value.
                    values[line.Substring(0, split)] = line.Substring(split + 1);
                }
            }
        }

        apply(values);
    }

    public static void SaveDefaultValues()
    {
        apply(new Dictionary<string, string>());
        Save();
    }

    public static void Save()
    {
        // Loads first if needed, so a Save before any read writes back the stored values rather
        // than fresh ones.
        EnsureLoaded();

        PlayerManager player = PlayerManager.Instance;
        List<string> lines = new List<string>();

        write(lines, "ActiveGirl", PlayerManager.GetActiveGirl());
        foreach (PPG girl in girls)
        {
            AcquiredStats stats = player.GetAcquiredStatForGirl(girl);
            write(lines, girl + ".Unlocked", PlayerManager.IsGirlUnlocked(girl));
            foreach (AbiltyType ability in Enum.GetValues(typeof(AbiltyType)))
            {
                // apply reads these back as bools and unlocks only on true, so text that does not
                // parse as a bool loads as locked.
                write(lines, girl + "." + ability, stats[ability]);
            }
            write(lines, girl + ".Auras", bitsToString(stats.UnlockedAuras));
            write(lines, girl + ".EquippedAura", stats.EquippedAuraIndex);
        }
        write(lines, "UnlockedBlisstina", PlayerManager.UnlockedBlisstina);

        write(lines, "Fighters", bitsToString(player.UnlockedFighters));
        write(lines, "Medics", bitsToString(player.UnlockedMedics));
        write(lines, "Coaches", bitsToString(player.UnlockedCoaches));
        write(lines, "Guards", bitsToString(player.UnlockedGuards));
        write(lines, "Patrons", bitsToString(player.UnlockedPatrons));
        // Null is written as "None"; on load the value is assigned only if Enum.TryParse accepts
        // it, otherwise the property stays null.
        write(lines, "CurrentFriendlyMonster", player.CurrentFriendlyMonster.HasValue ? player.CurrentFriendlyMonster.Value.ToString() : "None");
        write(lines, "CurrentFriendlyMonsterSkinIndex", player.CurrentFriendlyMonsterSkinIndex);

        write(lines, "Coins", player.Coins);
        write(lines, "Shards", player.Shards);

        write(lines, "GlobalProgressUnclamped", PlayerManager.GlobalProgressUnclamped);
        write(lines, "NextNarrativeObjective", PlayerManager.Objectives.NextNarrativeObjective);
        write(lines, "NextGiftObjective", PlayerManager.Objectives.NextGiftObjective);

        write(lines, "InTutorial", BTutorialManager.InTutorial);
        write(lines, "ShownCharacterSwap", BTutorialManager.ShownCharacterSwap);
        write(lines, "ShownStun", BTutorialManager.ShownStun);
        write(lines, "BattlesSinceStarted", BTutorialManager.BattlesSinceStarted);
        write(lines, "ShownPerfectBlock", BTutorialManager.ShownPerfectBlock);
        write(lines, "ShownChargeAttackTutorial", BTutorialManager.ShownChargeAttackTutorial);
        write(lines, "RoomsTillFirstHeartShard", BTutorialManager.RoomsTillFirstHeartShard);
        write(lines, "ShownCounterAttackTutorial", BTutorialManager.ShownCounterAttackTutorial);

        write(lines, "HasSeenAgreement", BTitleOverlay.HasSeenAgreement);
        write(lines, "MusicMuted", BAudioManager.MusicMuted);
        write(lines, "SfxMuted", BAudioManager.SfxMuted);
        write(lines, "AllowNotifications", GameNotifications.AllowNotifications);

        write(lines, "SurvivedTropical", BGameCenterManager.SurvivedTropical);
        write(lines, "SurvivedVolcano", BGameCenterManager.SurvivedVolcano);
        write(lines, "SurvivedMonster", BGameCenterManager.SurvivedMonster);

        // WriteAllLines needs the folder to exist; CreateDirectory does nothing when it already
        // does.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(filePath, lines);
    }

    /// <summary>
    /// Sets every saved value from _values, or to its default where a key is missing.
    /// </summary>
    private static void apply(Dictionary<string, string> _values)
    {
        // Set before anything else: PlayerManager.Instance and several setters below call
        // EnsureLoaded, and with the flag still false each would start another Load and recurse.
        loaded = true;

        // Nothing from the previous instance survives a reload; its BitArrays start all false,
        // which is why girls below are only ever unlocked, never locked.
        PlayerManager.Instance = new PlayerManager();
        PlayerManager player = PlayerManager.Instance;

        PlayerManager.SetActiveGirl(read(_values, "ActiveGirl", PPG.None));
        foreach (PPG girl in girls)
        {
            AcquiredStats stats = player.GetAcquiredStatForGirl(girl);
            if (read(_values, girl + ".Unlocked", false))
            {
                PlayerManager.UnlockGirl(girl);
            }
            foreach (AbiltyType ability in Enum.GetValues(typeof(AbiltyType)))
            {
                if (read(_values, girl + "." + ability, false))
                {
                    stats.UnlockAbility(ability);
                }
            }
            readBits(_values, girl + ".Auras", stats.UnlockedAuras);
            stats.EquippedAuraIndex = read(_values, girl + ".EquippedAura", -1);
        }
        PlayerManager.UnlockedBlisstina = read(_values, "UnlockedBlisstina", false);

        readBits(_values, "Fighters", player.UnlockedFighters);
        readBits(_values, "Medics", player.UnlockedMedics);
        readBits(_values, "Coaches", player.UnlockedCoaches);
        readBits(_values, "Guards", player.UnlockedGuards);
        readBits(_values, "Patrons", player.UnlockedPatrons);
        FriendlyMonsterType fm;
        if (Enum.TryParse(read(_values, "CurrentFriendlyMonster", "None"), out fm))
        {
            player.CurrentFriendlyMonster = fm;
        }
        player.CurrentFriendlyMonsterSkinIndex = read(_values, "CurrentFriendlyMonsterSkinIndex", -1);

        player.Coins = read(_values, "Coins", 0u);
        player.Shards = read(_values, "Shards", 0u);

        PlayerManager.GlobalProgressUnclamped = read(_values, "GlobalProgressUnclamped", 0ul);
        // The default is the value the new PlayerObjectives already holds, RoomsPerEnvironment - 1
        // and 25, so a missing key keeps the constructor's start.
        PlayerManager.Objectives.NextNarrativeObjective = read(_values, "NextNarrativeObjective", PlayerManager.Objectives.NextNarrativeObjective);
        PlayerManager.Objectives.NextGiftObjective = read(_values, "NextGiftObjective", PlayerManager.Objectives.NextGiftObjective);

        // A save without this key starts in the tutorial, and RoomsTillFirstHeartShard below
        // defaults to 2 rather than 0.
        BTutorialManager.InTutorial = read(_values, "InTutorial", true);
        BTutorialManager.ShownCharacterSwap = read(_values, "ShownCharacterSwap", false);
        BTutorialManager.ShownStun = read(_values, "ShownStun", false);
        BTutorialManager.BattlesSinceStarted = read(_values, "BattlesSinceStarted", 0);
        BTutorialManager.ShownPerfectBlock = read(_values, "ShownPerfectBlock", false);
        BTutorialManager.ShownChargeAttackTutorial = read(_values, "ShownChargeAttackTutorial", false);
        BTutorialManager.RoomsTillFirstHeartShard = read(_values, "RoomsTillFirstHeartShard", 2);
        BTutorialManager.ShownCounterAttackTutorial = read(_values, "ShownCounterAttackTutorial", false);

        BTitleOverlay.HasSeenAgreement = read(_values, "HasSeenAgreement", false);
        BAudioManager.MusicMuted = read(_values, "MusicMuted", false);
        BAudioManager.SfxMuted = read(_values, "SfxMuted", false);
        GameNotifications.AllowNotifications = read(_values, "AllowNotifications", true);

        BGameCenterManager.SurvivedTropical = read(_values, "SurvivedTropical", false);
        BGameCenterManager.SurvivedVolcano = read(_values, "SurvivedVolcano", false);
        BGameCenterManager.SurvivedMonster = read(_values, "SurvivedMonster", false);

        // Runs only after every value above, progress included, is in place.
        EnvironmentManager.UpdateCurrentEnvironment();
    }

    /// <summary>
    /// A missing or damaged value gives _default.
    /// </summary>
    private static T read<T>(Dictionary<string, string> _values, string _key, T _default)
    {
        string text;
        if (!_values.TryGetValue(_key, out text))
        {
            return _default;
        }

        try
        {
            // Enums need their own path because Convert.ChangeType cannot convert to an enum type;
            // Enum.Parse takes the member name as Save wrote it, case-sensitively.
            if (typeof(T).IsEnum)
            {
                return (T)Enum.Parse(typeof(T), text);
            }
            // Covers bool, int, uint and ulong; for example "-1" read as uint throws
            // OverflowException and falls to the catch.
            return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            // Any parse error gives the default for this one key instead of failing the whole
            // load.
            return _default;
        }
    }

    /// <summary>
    /// Bits past the saved string's end stay off, so a class given more skins keeps its save.
    /// </summary>
    private static void readBits(Dictionary<string, string> _values, string _key, BitArray _bits)
    {
        // A missing key reads as the empty string, so the loop runs zero times and every bit keeps
        // its current value.
        string text = read(_values, _key, string.Empty);
        // Stops at the shorter length, so a saved "111111" read into a five-bit array sets five
        // bits and drops the sixth.
        for (int i = 0; i < _bits.Length && i < text.Length; i++)
        {
            _bits.Set(i, text[i] == '1');
        }
    }

    private static void write(List<string> _lines, string _key, object _value)
    {
        // Formatting and parsing both use the invariant culture, so the file reads back the same
        // under any device locale.
        _lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}={1}", _key, _value));
    }

    private static string bitsToString(BitArray _bits)
    {
        // Bit i becomes character i, so a four-bit array with bits 0 and 2 set gives "1010".
        char[] text = new char[_bits.Length];
        for (int i = 0; i < _bits.Length; i++)
        {
            text[i] = _bits.Get(i) ? '1' : '0';
        }
        return new string(text);
    }
}
