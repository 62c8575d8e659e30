using UnityEngine;

/// <summary>
/// Something lying in a room for the player to collect with a tap.
/// </summary>
public class BPickup : MonoBehaviour
{
    [SerializeField]
    private CurrencyType currency;

    /// <summary>
    /// Removes the pickup once the player has left its room.
    /// </summary>
    public void CleanUp()
    {
        Destroy(gameObject);
    }

    private void OnMouseDown()
    {
        collect();
        Destroy(gameObject);
    }

    protected virtual void collect()
    {
        if (currency == CurrencyType.Coin)
        {
            PlayerManager.Instance.Coins++;
        }
        else
        {
            PlayerManager.Instance.Shards++;
        }
    }
}
