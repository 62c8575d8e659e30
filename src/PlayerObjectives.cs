/// <summary>
/// The progress at which the next objectives come. A narrative objective (the next girl, then
/// Bliss) falls on the last room of each environment, compared with the progress on the loop; a
/// gift objective comes every 25 rooms of the unclamped progress.
/// </summary>
public class PlayerObjectives
{
    private const uint giftInterval = 25;

    public uint NextNarrativeObjective { get; set; }
    public uint NextGiftObjective { get; set; }

    public PlayerObjectives()
    {
        NextNarrativeObjective = EnvironmentManager.RoomsPerEnvironment - 1;
        NextGiftObjective = giftInterval;
    }

    public bool CheckIfReachedNarrativeObjective(uint _progress)
    {
        return _progress >= NextNarrativeObjective;
    }

    public bool CheckIfReachedGiftObjective(uint _progress)
    {
        return _progress >= NextGiftObjective;
    }

    /// <summary>
    /// Moves to the last room of the next environment, wrapping to the first one after Monster.
    /// </summary>
    public void UpdateNextNarrativeObject()
    {
        NextNarrativeObjective = (NextNarrativeObjective + EnvironmentManager.RoomsPerEnvironment) % EnvironmentManager.RoomsPerLoop;
    }

    public void UpdateNextGiftObjective()
    {
        NextGiftObjective += giftInterval;
    }
}
