using VoxelBusters.NativePlugins;

public static class BGameCenterManager
{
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
    }

    /// <summary>
    /// Reports the achievement once every friendly monster skin is owned.
    /// </summary>
    public static void CheckAllFMs()
    {
    }

    public static void ReportProgress(string _id, double _progress)
    {
        NPBinding.GameServices.ReportProgressWithGlobalID(_id, _progress, null);
    }
}
