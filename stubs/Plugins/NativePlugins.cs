// Stand-in for VoxelBusters Native Plugins game services: signed in; UIs and reports print and succeed.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins;

public enum eLeaderboardTimeScope
{
    ALL_TIME
}

public static class NPBinding
{
    public static GameServices GameServices { get; } = new GameServices();
}

public class LocalUser
{
    public bool IsAuthenticated => true;
}

public class GameServices
{
    public LocalUser LocalUser { get; } = new LocalUser();

    public void ShowAchievementsUI(Action<string> _onCompletion)
    {
        EngineHost.Print("achievements shown");
        // The callback runs before this returns, while the real UI calls back only once it is
        // closed.
        _onCompletion?.Invoke(null);
    }

    public void ShowLeaderboardUIWithGlobalID(string _leaderboardGID, eLeaderboardTimeScope _timeScope, Action<string> _onCompletion)
    {
        EngineHost.Print("leaderboard shown: " + _leaderboardGID + " " + _timeScope);
        _onCompletion?.Invoke(null);
    }

    public void ReportProgressWithGlobalID(string _achievementGID, double _progressPercentage, Action<bool, string> _onCompletion)
    {
        EngineHost.Print("achievement progress: " + _achievementGID + " " + _progressPercentage);
        _onCompletion?.Invoke(true, null);
    }
}
