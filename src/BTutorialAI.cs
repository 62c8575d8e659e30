using UnityEngine;

/// <summary>
/// The tutorial enemy's brain.
/// </summary>
public class BTutorialAI : MonoBehaviour
{
    /// <summary>
    /// While true the enemy only attacks when the tutorial makes it.
    /// </summary>
    public bool PauseAI { get; set; }
}
