// Stand-in for the sponsorship service: the "billboard" and "giftbot" campaigns run; nothing else does.
public static class BSponsorshipManager
{
    /// <summary>Rooms left before the sponsorship bot may show; the world map counts it down and resets it.</summary>
    public static int RoomsTilCanSeeSponsorshipBot;

    public static bool CheckIfActive(string _campaign) => _campaign == "billboard" || _campaign == "giftbot";
}
