/*
 * Reports achievements through the native plugin's game services and holds three saved survival
 * flags. Each flag accessor calls SaveLoadManager.EnsureLoaded before it touches its backing
 * field. CheckAllAuras and CheckAllFMs collect the ownership bits from PlayerManager and report
 * 100 progress only when every bit in every array is set. ReportProgress passes any other value
 * straight through.
 */
using System.Collections;
using System.Linq;
using VoxelBusters.NativePlugins;

public static class BGameCenterManager
{
    /// <summary>
    /// Backing fields for the saved properties below; nothing here reads or writes them except
    /// those accessors.
    /// </summary>
    private static bool survivedTropical;
    private static bool survivedVolcano;
    private static bool survivedMonster;

    /// <summary>
    /// Saved, like the other two: set once the environment's narrative objective is done.
    /// </summary>
    public static bool SurvivedTropical
    {
        get
        {
            SaveLoadManager.EnsureLoaded();
            return survivedTropical;
        }
        set
        {
            SaveLoadManager.EnsureLoaded();
            survivedTropical = value;
        }
    }

    public static bool SurvivedVolcano
    {
        get
        {
            SaveLoadManager.EnsureLoaded();
            return survivedVolcano;
        }
        set
        {
            SaveLoadManager.EnsureLoaded();
            survivedVolcano = value;
        }
    }

    public static bool SurvivedMonster
    {
        get
        {
            SaveLoadManager.EnsureLoaded();
            return survivedMonster;
        }
        set
        {
            SaveLoadManager.EnsureLoaded();
            survivedMonster = value;
        }
    }

    /// <summary>
    /// Reports the achievement once every aura is owned.
    /// </summary>
    public static void CheckAllAuras()
    {
        PlayerManager player = PlayerManager.Instance;
        reportIfAllOwned(GameCenterConstants.ACH_ALL_AURAS, player.BlossomAcquiredStats.UnlockedAuras, player.BubblesAcquiredStats.UnlockedAuras, player.ButtercupAcquiredStats.UnlockedAuras);
    }

    /// <summary>
    /// Reports the achievement once every friendly monster skin is owned.
    /// </summary>
    public static void CheckAllFMs()
    {
        PlayerManager player = PlayerManager.Instance;
        reportIfAllOwned(GameCenterConstants.ACH_ALL_FMS, player.UnlockedFighters, player.UnlockedMedics, player.UnlockedCoaches, player.UnlockedGuards, player.UnlockedPatrons);
    }

    /// <summary>
    /// All is true for an empty array or no arrays, so an empty list counts as fully owned. For
    /// example, auras 1,1 and 1,0 fail on the second array, and nothing is reported.
    /// </summary>
    private static void reportIfAllOwned(string _id, params BitArray[] _owned)
    {
        if (_owned.All(_bits => _bits.Cast<bool>().All(_bit => _bit)))
        {
            // 100 marks the achievement complete; no completion callback is passed.
            NPBinding.GameServices.ReportProgressWithGlobalID(_id, 100, null);
        }
    }

    public static void ReportProgress(string _id, double _progress)
    {
        NPBinding.GameServices.ReportProgressWithGlobalID(_id, _progress, null);
    }
}
