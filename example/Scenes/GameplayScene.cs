// The host's part: the "Gameplay" scene as Unity would load it, built in code.
using UnityEngine;

public static class GameplayScene
{
    public static void Build()
    {
        PauseOverlayScene.Add(SceneKit.MakeUI("Canvas").transform);
    }
}
