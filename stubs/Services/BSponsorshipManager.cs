// Stand-in for the sponsorship service: only the "billboard" and "giftbot" campaigns run.
public static class BSponsorshipManager
{
    public static int RoomsTilCanSeeSponsorshipBot;

    public static bool CheckIfActive(string _campaign) => _campaign == "billboard" || _campaign == "giftbot";
}
