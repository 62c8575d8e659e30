// Stand-in for the mobile movie plug-in: "plays" a clip of clipSeconds from Start, then calls onMovieEnded.
using System.Collections;
using UnityEngine;

public class MobileMoviePlayer : MonoBehaviour
{
    /// <summary>Stub-own: how long the clip runs, in scaled seconds.</summary>
    public float clipSeconds = 3f;

    private IEnumerator Start()
    {
        EngineHost.Print("movie playing");
        yield return new WaitForSeconds(clipSeconds);
        onMovieEnded();
    }

    protected virtual void onMovieEnded()
    {
    }
}
