public static class GiftSpawner
{
    public enum GiftItem
    {
        HeartShard
    }

    /// <summary>
    /// The prize in a gift objective's box.
    /// </summary>
    public static GiftItem GetItemForWinAPrizeGift()
    {
        return GiftItem.HeartShard;
    }
}
