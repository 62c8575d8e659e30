public static class EnvironmentManager
{
    public enum EnvironmentType
    {
        Tropical,
        Volcano,
        Monster
    }

    public const uint RoomsPerEnvironment = 40;
    public const uint RoomsPerLoop = RoomsPerEnvironment * 3;

    private static EnvironmentType currentEnvironment;

    /// <summary>
    /// The environment the world is built in. It is taken from the progress when the save loads
    /// and when the Gameplay scene starts, so crossing into the next environment shows only after
    /// the scene reloads.
    /// </summary>
    public static EnvironmentType CurrentEnvironment
    {
        get
        {
            SaveLoadManager.EnsureLoaded();
            return currentEnvironment;
        }
    }

    public static void UpdateCurrentEnvironment()
    {
        currentEnvironment = GetEnvironmentBasedOnProgress(PlayerManager.GlobalProgress);
    }

    /// <summary>
    /// RoomsPerEnvironment rooms each, in the order Tropical, Volcano, Monster, then around again.
    /// </summary>
    public static EnvironmentType GetEnvironmentBasedOnProgress(uint _progress)
    {
        return Utilities.GetEnum<EnvironmentType>((int)(_progress % RoomsPerLoop / RoomsPerEnvironment));
    }
}
