/*
 * Hands the end of movie playback on to the bootup flow manager.
 */
using UnityEngine;

public class BCNMoviePlayerCallback : MobileMoviePlayer {

    public BBootupFlowManager BFManager;

    protected override void onMovieEnded()
    {
        BFManager.OnCnVidEnded();
    }
}
