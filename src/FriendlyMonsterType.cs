/// <summary>
/// In the column order of the upgrade screen's monster grid.
/// </summary>
public enum FriendlyMonsterType
{
    Fighter,
    Medic,
    Coach,
    Guard,
    Patron
}
