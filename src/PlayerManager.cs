using System.Collections;

/// <summary>
/// The player's saved state: girls, purchases, money and progress. The static members read the
/// one saved player, which SaveLoadManager fills when the game first needs a value.
/// </summary>
public class PlayerManager
{
    private static PlayerManager instance;

    private PPG activeGirl = PPG.None;
    private readonly BitArray unlockedGirls = new BitArray(4);
    private ulong globalProgressUnclamped;
    private bool unlockedBlisstina;
    private readonly PlayerObjectives objectives = new PlayerObjectives();

    public readonly AcquiredStats BlossomAcquiredStats = new AcquiredStats(PlayerEquipsManager.Auras[PPG.Blossom].Length);
    public readonly AcquiredStats BubblesAcquiredStats = new AcquiredStats(PlayerEquipsManager.Auras[PPG.Bubbles].Length);
    public readonly AcquiredStats ButtercupAcquiredStats = new AcquiredStats(PlayerEquipsManager.Auras[PPG.Buttercup].Length);

    /// <summary>
    /// One bit per skin of the class, in the order of PlayerEquipsManager.FriendlyMonsters.
    /// </summary>
    public readonly BitArray UnlockedFighters = new BitArray(PlayerEquipsManager.FriendlyMonsters[FriendlyMonsterType.Fighter].Length);
    public readonly BitArray UnlockedMedics = new BitArray(PlayerEquipsManager.FriendlyMonsters[FriendlyMonsterType.Medic].Length);
    public readonly BitArray UnlockedCoaches = new BitArray(PlayerEquipsManager.FriendlyMonsters[FriendlyMonsterType.Coach].Length);
    public readonly BitArray UnlockedGuards = new BitArray(PlayerEquipsManager.FriendlyMonsters[FriendlyMonsterType.Guard].Length);
    public readonly BitArray UnlockedPatrons = new BitArray(PlayerEquipsManager.FriendlyMonsters[FriendlyMonsterType.Patron].Length);

    /// <summary>
    /// Null, with skin index -1, when no monster is equipped.
    /// </summary>
    public FriendlyMonsterType? CurrentFriendlyMonster { get; set; }
    public int CurrentFriendlyMonsterSkinIndex { get; set; } = -1;

    public uint Coins { get; set; }
    public uint Shards { get; set; }

    /// <summary>
    /// SaveLoadManager sets it when it loads or resets the save.
    /// </summary>
    public static PlayerManager Instance
    {
        get
        {
            SaveLoadManager.EnsureLoaded();
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    /// <summary>
    /// None until the player picks a girl.
    /// </summary>
    public static PPG GetActiveGirl()
    {
        return Instance.activeGirl;
    }

    public static void SetActiveGirl(PPG _girl)
    {
        Instance.activeGirl = _girl;
    }

    public static bool IsGirlUnlocked(PPG _girl)
    {
        return Instance.unlockedGirls.Get(Utilities.GetIndex(_girl));
    }

    public static void UnlockGirl(PPG _girl)
    {
        if (_girl != PPG.None)
        {
            Instance.unlockedGirls.Set(Utilities.GetIndex(_girl), true);
        }
    }

    public static int NumberofGirlUnlocked()
    {
        int count = 0;
        foreach (bool unlocked in Instance.unlockedGirls)
        {
            if (unlocked)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// The first locked girl in the order Blossom, Bubbles, Buttercup; None once all three are
    /// unlocked.
    /// </summary>
    public static PPG GetNextGirlForUnlocked()
    {
        PPG[] order = { PPG.Blossom, PPG.Bubbles, PPG.Buttercup };
        foreach (PPG girl in order)
        {
            if (!IsGirlUnlocked(girl))
            {
                return girl;
            }
        }
        return PPG.None;
    }

    public static bool UnlockedBlisstina
    {
        get { return Instance.unlockedBlisstina; }
        set { Instance.unlockedBlisstina = value; }
    }

    /// <summary>
    /// Every regular room entered since the save began.
    /// </summary>
    public static ulong GlobalProgressUnclamped
    {
        get { return Instance.globalProgressUnclamped; }
        set { Instance.globalProgressUnclamped = value; }
    }

    /// <summary>
    /// The place on the world's loop: the unclamped progress wraps to 0 every
    /// EnvironmentManager.RoomsPerLoop rooms, when the Tropical environment comes back.
    /// </summary>
    public static uint GlobalProgress
    {
        get { return (uint)(GlobalProgressUnclamped % EnvironmentManager.RoomsPerLoop); }
    }

    public static PlayerObjectives Objectives
    {
        get { return Instance.objectives; }
    }

    /// <summary>
    /// A hidden room hangs off the chain instead of moving the player along it, so it adds no
    /// progress.
    /// </summary>
    public static void IncrementProgress(bool _special)
    {
        if (!_special)
        {
            GlobalProgressUnclamped++;
        }
    }

    /// <summary>
    /// Null for None.
    /// </summary>
    public AcquiredStats GetAcquiredStatForGirl(PPG _girl)
    {
        switch (_girl)
        {
            case PPG.Blossom:
                return BlossomAcquiredStats;
            case PPG.Bubbles:
                return BubblesAcquiredStats;
            case PPG.Buttercup:
                return ButtercupAcquiredStats;
            default:
                return null;
        }
    }
}
