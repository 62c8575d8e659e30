/// <summary>
/// Lets the player swap to another unlocked girl; opened by tapping the portrait.
/// </summary>
public class BGirlSelectOverlay : BBaseOverlay
{
}
