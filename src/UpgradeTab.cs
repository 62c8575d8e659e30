public enum UpgradeTab
{
    None,
    DRAREBEXStats,
    FriendlyMonsters,
    SpecialAttacks
}
