/// <summary>
/// Identifier strings for one high-score leaderboard and five achievements: surviving each of the
/// three environments, collecting all auras, and collecting all friendly monsters.
/// </summary>
public static class GameCenterConstants
{
    public const string LB_HIGH_SCORES = "com.example.game.highscores";
    public const string ACH_SURVIVED_TROPICAL = "com.example.game.survivedtropical";
    public const string ACH_SURVIVED_VOLCANO = "com.example.game.survivedvolcano";
    public const string ACH_SURVIVED_MONSTER = "com.example.game.survivedmonster";
    public const string ACH_ALL_AURAS = "com.example.game.allauras";
    public const string ACH_ALL_FMS = "com.example.game.allfriendlymonsters";
}
