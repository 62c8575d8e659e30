// Stand-in for the Unity engine's SceneManager: scenes are built in code by the host's builders.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    /// <summary>Happens at the start of the next frame (see EngineHost.Frame).</summary>
    public static void LoadScene(string _sceneName) => EngineHost.pendingScene = _sceneName;
}
