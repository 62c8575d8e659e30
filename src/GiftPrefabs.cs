using System;
using UnityEngine;

/// <summary>
/// The gift pickups the world generator spawns. Each generator holds its own copy, since it clears
/// the girls' gifts it won't need.
/// </summary>
[Serializable]
public class GiftPrefabs
{
    public GameObject BlossomGiftPrefab;
    public GameObject BubblesGiftPrefab;
    public GameObject ButtercupGiftPrefab;
    public GameObject BlissGiftPrefab;
    public GameObject GiftPrefab;
    public GameObject SponsorshipPrefab;

    /// <summary>
    /// The girl's narrative gift; None gives Bliss's, the one found after all three girls.
    /// </summary>
    public GameObject this[PPG _girl]
    {
        get
        {
            switch (_girl)
            {
                case PPG.Blossom:
                    return BlossomGiftPrefab;
                case PPG.Bubbles:
                    return BubblesGiftPrefab;
                case PPG.Buttercup:
                    return ButtercupGiftPrefab;
                default:
                    return BlissGiftPrefab;
            }
        }
    }
}
