/// <summary>
/// The two currencies the game counts, with Coin at 0 and Shard at 1.
/// </summary>
public enum CurrencyType
{
    Coin,
    Shard
}
