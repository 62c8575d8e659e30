using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts a scene from a new save in a fresh folder, as the host does.
/// </summary>
public static class World
{
    public static void Start(string _scene, System.Action _beforeLoad = null)
    {
        EngineHost.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
        Directory.CreateDirectory(Application.persistentDataPath);
        SaveLoadManager.Load();
        Random.InitState(1);
        Scenes.RegisterAll();
        if (_beforeLoad != null)
        {
            _beforeLoad();
        }
        SceneManager.LoadScene(_scene);
        EngineHost.Frame();
    }
}
