using DG.Tweening;
using UnityEngine;

/// <summary>
/// Spawns the coin and heart shard pickups; what the player collects goes to their coins and
/// shards.
/// </summary>
public class BCurrencyPool : MonoBehaviour
{
    [SerializeField]
    private GameObject coinPrefab;

    [SerializeField]
    private GameObject heartShardPrefab;

    private static BCurrencyPool instance;

    private void Awake()
    {
        instance = this;
    }

    public static GameObject CreateGoldAtLocation(Vector3 _location)
    {
        return spawn(instance.coinPrefab, _location);
    }

    /// <summary>
    /// The coin appears at _from and flies to _location.
    /// </summary>
    public static GameObject CreateGoldAtLocation(Vector3 _location, Vector3 _from)
    {
        GameObject coin = spawn(instance.coinPrefab, _from);
        coin.transform.DOMoveX(_location.x, 0.5f);
        coin.transform.DOMoveY(_location.y, 0.5f).SetEase(Ease.OutBounce);
        return coin;
    }

    public static GameObject CreateHeartShardAtLocation(Vector3 _location)
    {
        return spawn(instance.heartShardPrefab, _location);
    }

    private static GameObject spawn(GameObject _prefab, Vector3 _location)
    {
        GameObject pickup = Instantiate(_prefab);
        pickup.transform.position = _location;
        return pickup;
    }
}
