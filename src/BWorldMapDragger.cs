using UnityEngine;

/// <summary>
/// Moves the view between rooms on a swipe while navigating.
/// </summary>
public class BWorldMapDragger : MonoBehaviour
{
    public delegate void OnRoomChange(RoomNode _room, bool _firstVisit);

    /// <summary>
    /// Static so listeners can subscribe before the instance exists. _firstVisit is true the first
    /// time the room is entered.
    /// </summary>
    public static event OnRoomChange HandleBeforeEnteredNewRoom;
    public static event OnRoomChange HandleEnteredNewRoom;

    public static BWorldMapDragger Instance { get; private set; }

    /// <summary>
    /// Null until the world's first room exists.
    /// </summary>
    public RoomNode CurrentRoom { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
