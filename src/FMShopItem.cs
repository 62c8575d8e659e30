/// <summary>
/// A shop entry for a friendly monster, adding its type to the name and description.
/// </summary>
public class FMShopItem : ShopItem
{
    public readonly FriendlyMonsterType Type;

    public FMShopItem(string _name, FriendlyMonsterType _type, string _description) : base(_name, _description)
    {
        Type = _type;
    }
}
