using System;

public class BGiftPickup : BPickup
{
    /// <summary>
    /// Runs when the player collects the gift.
    /// </summary>
    public Action OnCollectAction;

    protected override void collect()
    {
        OnCollectAction();
    }
}
