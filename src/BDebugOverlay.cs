/// <summary>
/// The debug panel; its switches change how the world is generated.
/// </summary>
public class BDebugOverlay : BBaseOverlay
{
    public static bool HideSDKLogs { get; private set; }

    /// <summary>
    /// Added to the progress the world generator checks, to reach objectives and environments
    /// sooner.
    /// </summary>
    public static uint ScoreModifier { get; private set; }

    public static bool ShouldForceEnemy { get; private set; }
    public static EnemyType DebugForceEnemy { get; private set; }
    public static bool ShouldForceStation { get; private set; }

    public static void LaunchDebug(bool _fromPause)
    {
    }
}
