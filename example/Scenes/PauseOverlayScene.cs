// The host's part: the pause overlay of the "Gameplay" scene, built in code.
using UnityEngine;

public static class PauseOverlayScene
{
    public static void Add(Transform _canvas)
    {
    }
}
