// Stand-in for the ad services (DFP banners, Freewheel video ads): no ad network, so nothing shows.
using System;
using UnityEngine;

public enum AdType
{
    Loading
}

public class DFP
{
    public static DFP Instance { get; } = new DFP();

    public bool ShowBanner()
    {
        EngineHost.Print("banner requested: none shown");
        return false;
    }
}

public static class FreewheelManager
{
    public static void RequestAd(AdType _type, Action _onWatched, Action _onStarted) => EngineHost.Print("ad requested: " + _type + ", none started");
}
