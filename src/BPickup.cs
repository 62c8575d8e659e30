using UnityEngine;

/// <summary>
/// Something lying in a room for the player to collect.
/// </summary>
public class BPickup : MonoBehaviour
{
    /// <summary>
    /// Removes the pickup once the player has left its room.
    /// </summary>
    public void CleanUp()
    {
    }
}
