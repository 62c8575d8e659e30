using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Moves the view between rooms on a swipe while navigating. The swipe drags the world: a swipe
/// left moves to the room on the right, a swipe down to the hidden room above, a swipe up to the
/// one below.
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

    [SerializeField]
    private float moveTime;

    [SerializeField]
    private float minSwipe;

    /// <summary>
    /// Null until the world's first room exists.
    /// </summary>
    public RoomNode CurrentRoom { get; private set; }

    private readonly HashSet<RoomNode> visited = new HashSet<RoomNode>();
    private Vector2 swipe;
    private bool moving;

    private void Awake()
    {
        Instance = this;
        BSwipeManager.Instance.enabled = true;
        BSwipeManager.HandleSwipeMoved += onSwipeMoved;
        BSwipeManager.HandleSwipeEnded += onSwipeEnded;
    }

    private IEnumerator Start()
    {
        BWorldMapGenerator generator = FindObjectOfType<BWorldMapGenerator>();
        while (generator.Rooms == null)
        {
            yield return null;
        }
        CurrentRoom = generator.Rooms.Head;
        visited.Add(CurrentRoom);
        transform.position = CurrentRoom.Handle.position;
    }

    private void OnDestroy()
    {
        BSwipeManager.HandleSwipeMoved -= onSwipeMoved;
        BSwipeManager.HandleSwipeEnded -= onSwipeEnded;
        Instance = null;
    }

    private void onSwipeMoved(Vector2 _amount)
    {
        swipe += _amount;
    }

    /// <summary>
    /// The moves since the touch began add up to the swipe.
    /// </summary>
    private void onSwipeEnded(Vector2 _amount)
    {
        Vector2 total = swipe + _amount;
        swipe = Vector2.zero;
        if (moving || CurrentRoom == null || BattleManager.CurrentGameState != GameState.Navigation || PlayerManager.GetActiveGirl() == PPG.None)
        {
            return;
        }

        RoomNode target = null;
        if (Mathf.Abs(total.x) > Mathf.Abs(total.y))
        {
            target = total.x < -minSwipe ? CurrentRoom.Right : null;
        }
        else if (Mathf.Abs(total.y) > minSwipe)
        {
            target = total.y < 0f ? CurrentRoom.Up : CurrentRoom.Down;
        }

        if (target != null)
        {
            moveTo(target);
        }
    }

    private void moveTo(RoomNode _room)
    {
        bool firstVisit = visited.Add(_room);
        moving = true;
        HandleBeforeEnteredNewRoom?.Invoke(_room, firstVisit);

        transform.DOMoveX(_room.Handle.position.x, moveTime).SetEase(Ease.InOutQuad);
        transform.DOMoveY(_room.Handle.position.y, moveTime).SetEase(Ease.InOutQuad).OnComplete(() =>
        {
            CurrentRoom = _room;
            moving = false;
            HandleEnteredNewRoom?.Invoke(_room, firstVisit);
        });
    }
}
