/*
 * Holds one environment's room prefabs. The start, end and station rooms are single public fields.
 * The other room kinds are kept as arrays of variants, and the Random properties pick one of them
 * with equal chance.
 */
using UnityEngine;

/// <summary>
/// The room prefabs of one environment, loaded from Resources.
/// </summary>
public class EnvironmentCollectionData : ScriptableObject
{
    public GameObject startChunk;
    public GameObject endChunk;
    public GameObject earnStation;
    public GameObject healStation;

    [SerializeField]
    private GameObject[] straights;

    [SerializeField]
    private GameObject[] ups;

    [SerializeField]
    private GameObject[] downs;

    [SerializeField]
    private GameObject[] secretUps;

    [SerializeField]
    private GameObject[] secretDowns;

    [SerializeField]
    private GameObject[] sponsorships;

    /// <summary>
    /// Each read draws again, so two reads in a row may return different prefabs.
    /// </summary>
    public GameObject RandomStraight { get { return pickRandom(straights); } }

    /// <summary>
    /// A regular room with a hidden room above it.
    /// </summary>
    public GameObject RandomUp { get { return pickRandom(ups); } }
    public GameObject RandomDown { get { return pickRandom(downs); } }
    public GameObject RandomSecretUp { get { return pickRandom(secretUps); } }
    public GameObject RandomSecretDown { get { return pickRandom(secretDowns); } }
    public GameObject RandomSponsorship { get { return pickRandom(sponsorships); } }

    private static GameObject pickRandom(GameObject[] _prefabs)
    {
        // Random.Range with ints excludes its upper bound, so 3 prefabs give index 0, 1 or 2. An
        // empty array gives index 0, and indexing it throws.
        return _prefabs[Random.Range(0, _prefabs.Length)];
    }
}
