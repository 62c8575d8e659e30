// Stand-in for the Unity engine's SceneManager: scenes are built by the host's builders.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(string _sceneName) => EngineHost.pendingScene = _sceneName;
}
