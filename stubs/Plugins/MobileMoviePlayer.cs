// Stand-in for the mobile movie plug-in: "plays" for clipSeconds from Start, then calls onMovieEnded.
using System.Collections;
using UnityEngine;

public class MobileMoviePlayer : MonoBehaviour
{
    // Stub-own: the clip's length in scaled seconds.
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
