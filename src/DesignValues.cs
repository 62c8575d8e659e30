/// <summary>
/// The game's tuning numbers, fixed at build time.
/// </summary>
public static class DesignValues
{
    /// <summary>
    /// Balanced: the middle of the three girls in every stat.
    /// </summary>
    public static class Blossom
    {
        public static readonly BaseStats BaseStats = new BaseStats(100f, 100f, 10f);
        public static readonly StaminaData StaminaData = new StaminaData(15f, 0.75f, 30f, 10f);

        /// <summary>
        /// The last two steps come with the BiggerCombo ability.
        /// </summary>
        public static readonly ComboData[] ComboData =
        {
            new ComboData(1, 0.5f, 0.6f, 0.3f, 0.8f, 8, 1f),
            new ComboData(2, 0.5f, 0.6f, 0.3f, 0.8f, 8, 1.1f),
            new ComboData(3, 0.6f, 0.6f, 0.3f, 0.8f, 10, 1.3f),
            new ComboData(4, 0.6f, 0.6f, 0.3f, 0.8f, 10, 1.5f),
            new ComboData(5, 0.7f, 0.6f, 0.3f, 0.8f, 12, 2f),
        };
    }

    /// <summary>
    /// Quick and light: more stamina and faster attacks, less health and damage.
    /// </summary>
    public static class Bubbles
    {
        public static readonly BaseStats BaseStats = new BaseStats(90f, 120f, 8f);
        public static readonly StaminaData StaminaData = new StaminaData(12f, 0.6f, 35f, 12f);

        /// <summary>
        /// The last two steps come with the BiggerCombo ability.
        /// </summary>
        public static readonly ComboData[] ComboData =
        {
            new ComboData(1, 0.4f, 0.6f, 0.25f, 0.75f, 6, 1f),
            new ComboData(2, 0.4f, 0.6f, 0.25f, 0.75f, 6, 1.1f),
            new ComboData(3, 0.5f, 0.6f, 0.25f, 0.75f, 8, 1.25f),
            new ComboData(4, 0.5f, 0.6f, 0.25f, 0.75f, 8, 1.4f),
            new ComboData(5, 0.6f, 0.6f, 0.25f, 0.75f, 10, 1.8f),
        };
    }

    /// <summary>
    /// Slow and heavy: more health and damage, less stamina.
    /// </summary>
    public static class Buttercup
    {
        public static readonly BaseStats BaseStats = new BaseStats(110f, 90f, 12f);
        public static readonly StaminaData StaminaData = new StaminaData(18f, 0.9f, 25f, 8f);

        /// <summary>
        /// The last two steps come with the BiggerCombo ability.
        /// </summary>
        public static readonly ComboData[] ComboData =
        {
            new ComboData(1, 0.6f, 0.6f, 0.35f, 0.85f, 10, 1f),
            new ComboData(2, 0.6f, 0.6f, 0.35f, 0.85f, 10, 1.15f),
            new ComboData(3, 0.7f, 0.6f, 0.35f, 0.85f, 12, 1.35f),
            new ComboData(4, 0.7f, 0.6f, 0.35f, 0.85f, 12, 1.6f),
            new ComboData(5, 0.8f, 0.6f, 0.35f, 0.85f, 14, 2.2f),
        };
    }

    /// <summary>
    /// Room counts and coin counts; each read of a range draws a new number.
    /// </summary>
    public static class WorldGenerator
    {
        public static readonly RandomRangedValue RoomsTillEarnStation = new RandomRangedValue(15f, 25f);
        public static readonly RandomRangedValue RoomsTillHealStation = new RandomRangedValue(10f, 20f);
        public static readonly RandomRangedValue GoldCountRegular = new RandomRangedValue(2f, 4f);
        public static readonly RandomRangedValue GoldCountSpecial = new RandomRangedValue(8f, 12f);

        private static readonly RandomRangedValue roomsForNextEnemy = new RandomRangedValue(1f, 3f);

        /// <summary>
        /// How many empty rooms come before the next enemy: 1 to 3.
        /// </summary>
        public static int GetRoomsForNextEnemy()
        {
            return roomsForNextEnemy.intValue;
        }
    }
}
