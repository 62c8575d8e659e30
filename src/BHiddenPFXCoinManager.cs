using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the pickups spawned in hidden rooms.
/// </summary>
public class BHiddenPFXCoinManager : MonoBehaviour
{
    public readonly List<GameObject> Coins = new List<GameObject>();
}
