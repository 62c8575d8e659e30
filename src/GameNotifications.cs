/// <summary>
/// Holds the notifications setting, loading the save before every read or write so the stored value
/// is in place first.
/// </summary>
public static class GameNotifications
{
    private static bool allowNotifications;

    /// <summary>
    /// Saved; on by default.
    /// </summary>
    public static bool AllowNotifications
    {
        get
        {
            SaveLoadManager.EnsureLoaded();
            return allowNotifications;
        }
        set
        {
            SaveLoadManager.EnsureLoaded();
            allowNotifications = value;
        }
    }
}
