public static class GameCenterConstants
{
    public const string LB_HIGH_SCORES = "com.example.ppgbliss.highscores";
    public const string ACH_SURVIVED_TROPICAL = "com.example.ppgbliss.survivedtropical";
    public const string ACH_SURVIVED_VOLCANO = "com.example.ppgbliss.survivedvolcano";
    public const string ACH_SURVIVED_MONSTER = "com.example.ppgbliss.survivedmonster";
    public const string ACH_ALL_AURAS = "com.example.ppgbliss.allauras";
    public const string ACH_ALL_FMS = "com.example.ppgbliss.allfriendlymonsters";
}
