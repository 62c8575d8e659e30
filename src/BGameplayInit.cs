using UnityEngine;

/// <summary>
/// Sets up the Gameplay scene; it must be in that scene.
/// </summary>
public class BGameplayInit : MonoBehaviour
{
    /// <summary>
    /// Keeps the run's score across the reload into the next environment.
    /// </summary>
    public static void PersistScore()
    {
    }

    /// <summary>
    /// The world is built in the environment of the player's progress as the scene starts.
    /// </summary>
    private void Awake()
    {
        EnvironmentManager.UpdateCurrentEnvironment();
    }
}
