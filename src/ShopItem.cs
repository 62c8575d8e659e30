/// <summary>
/// One item on sale in the upgrade screen; its sprite is the one named after Name.
/// </summary>
public class ShopItem
{
    public readonly string Name;
    public readonly string Description;

    public ShopItem(string _name, string _description)
    {
        Name = _name;
        Description = _description;
    }
}
