using UnityEngine;

/// <summary>
/// The sponsor's gift bot.
/// </summary>
public class BBotPickup : BPickup
{
    /// <summary>
    /// Starts wandering around _center.
    /// </summary>
    public void StartMovingAround(Vector3 _center)
    {
    }
}
