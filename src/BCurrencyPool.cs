using UnityEngine;

/// <summary>
/// Spawns the coin and heart shard pickups; what the player collects goes to their coins and
/// shards.
/// </summary>
public class BCurrencyPool : MonoBehaviour
{
    public static GameObject CreateGoldAtLocation(Vector3 _location)
    {
        return null;
    }

    public static GameObject CreateGoldAtLocation(Vector3 _location, Vector3 _from)
    {
        return null;
    }

    public static GameObject CreateHeartShardAtLocation(Vector3 _location)
    {
        return null;
    }
}
