/// <summary>
/// Three base enemy kinds, each with a Big variant, which EnemyCollectionData uses as prefab keys.
/// </summary>
public enum EnemyType
{
    Brute,
    Flower,
    Flyer,
    BigBrute,
    BigFlower,
    BigFlyer
}
