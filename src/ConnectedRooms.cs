/*
 * A chain of rooms linked rightward from Head to Tail, with optional special rooms hanging above
 * or below single nodes. Rooms are added at the tail and removed from the head, and removing a
 * head also destroys the special rooms attached to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Special nodes sit only in a main node's Up or Down link, never in the Right chain.
/// </summary>
public class RoomNode {
    public readonly Transform Handle;
    public readonly Boolean IsSpecialRoom;

    public RoomNode Right;
    public RoomNode Up;
    public RoomNode Down;

    public readonly List<BEnemyAgent> Enemies;

    public RoomNode(Transform _transform, Boolean _special = false) {
        Handle = _transform;
        IsSpecialRoom = _special;
        Enemies = new List<BEnemyAgent>();
    }
}

public class ConnectedRooms {
    public ConnectedRooms(Transform _transform) {
        Head = new RoomNode(_transform);

        Tail = Head;
    }

    public RoomNode Head { get; private set; }
    public RoomNode Tail { get; private set; }

    /// <summary>
    /// Destroys the head's GameObject and any attached special rooms' objects, then advances Head;
    /// does nothing on an empty chain.
    /// </summary>
    public void RemoveFirst() {
        if (Head == null) {
            return;
        }

        GameObject.Destroy(Head.Handle.gameObject);

        if (Head.Up != null) {
            GameObject.Destroy(Head.Up.Handle.gameObject);
        }

        if (Head.Down != null) {
            GameObject.Destroy(Head.Down.Handle.gameObject);
        }
        
        // An emptied chain starts again at the next AddLast.
        if (Head == Tail) {
            Head = Tail = null;
        } else {
            Head = Head.Right;
        }
    }

    public void AddLast(Transform _transform) {
        RoomNode newTail = new RoomNode(_transform);

        if (Tail == null) {
            Head = Tail = newTail;
            return;
        }

        Tail.Right = newTail;
        Tail = newTail;
    }

    /// <summary>
    /// Tail must exist; any earlier Up link is replaced. AddBelowLast mirrors this for Down.
    /// </summary>
    public void AddAboveLast(Transform _transform) {
        RoomNode hiddenRoom = new RoomNode(_transform, true);

        hiddenRoom.Down = Tail;
        Tail.Up = hiddenRoom;
    }

    public void AddBelowLast(Transform _transform) {
        RoomNode hiddenRoom = new RoomNode(_transform, true);

        hiddenRoom.Up = Tail;
        Tail.Down = hiddenRoom;
    }
}
