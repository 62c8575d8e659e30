using System;

public class BGiftOverlay : BBaseOverlay
{
    public Action OnGiftOpenedExternalCallback;
    public Action OnClose;

    /// <summary>
    /// Opens the gift overlay holding _item; the caller sets the callbacks on what it returns.
    /// </summary>
    public static BGiftOverlay SpawnGift(GiftSpawner.GiftItem _item)
    {
        return null;
    }
}
