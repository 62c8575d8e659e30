/*
 * Builds a ConnectedRooms chain by hand and checks its links. Rooms added above and below the last
 * node link back to it and are marked special, and AddLast makes the new tail the head's right
 * neighbour. RemoveFirst drops the head along with its hidden rooms until the chain is empty. The
 * assembly attribute stops xUnit from running test classes in parallel, since they all drive the
 * same static engine host.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ConnectedRoomsTests
{
    [Fact]
    public void TheChainGrowsAtItsTailAndLosesItsHeadWithTheHiddenRooms()
    {
        EngineHost.Reset();
        Transform head = new GameObject("head").transform;
        Transform above = new GameObject("above").transform;
        Transform below = new GameObject("below").transform;
        Transform next = new GameObject("next").transform;
        ConnectedRooms rooms = new ConnectedRooms(head);

        rooms.AddAboveLast(above);
        rooms.AddBelowLast(below);
        rooms.AddLast(next);

        Assert.Same(head, rooms.Head.Up.Down.Handle);
        Assert.Same(head, rooms.Head.Down.Up.Handle);
        Assert.True(rooms.Head.Up.IsSpecialRoom && rooms.Head.Down.IsSpecialRoom);
        Assert.Same(next, rooms.Tail.Handle);
        Assert.Same(rooms.Tail, rooms.Head.Right);

        rooms.RemoveFirst();
        // The head's objects are gone only after a frame, because Unity destroys objects at frame
        // end.
        EngineHost.Frame();
        Assert.True(head == null && above == null && below == null);
        Assert.Same(next, rooms.Head.Handle);

        rooms.RemoveFirst();
        Assert.Null(rooms.Head);
        Assert.Null(rooms.Tail);
    }
}
