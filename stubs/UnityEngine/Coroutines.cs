// Stand-in for the Unity engine's coroutines and what they can wait for.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float _seconds) => seconds = _seconds;
}

public class WaitForSecondsRealtime
{
    internal readonly float seconds;

    public WaitForSecondsRealtime(float _seconds) => seconds = _seconds;
}

// Loads at once, so always done; a yield on it still waits a frame.
public class AsyncOperation
{
    public bool isDone => true;
}

public class ResourceRequest : AsyncOperation
{
    internal ResourceRequest(Object _asset) => asset = _asset;

    public Object asset { get; }
}

public sealed class Coroutine
{
    private const double epsilon = 1e-4;

    internal readonly MonoBehaviour owner;
    internal bool running = true;
    private readonly Stack<IEnumerator> routines = new();
    private readonly List<Coroutine> waiters = new();
    private object waitingOn;
    private int waitFrame;
    private double resumeAt;
    private bool finished;

    internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
    {
        owner = _owner;
        routines.Push(_routine);
    }

    internal bool ready => waitingOn is not Coroutine && EngineHost.frameCount > waitFrame && waitingOn switch
    {
        WaitForSeconds => Time.scaledTime + epsilon >= resumeAt,
        WaitForSecondsRealtime => Time.realTime + epsilon >= resumeAt,
        AsyncOperation operation => operation.isDone,
        _ => true
    };

    internal void advance()
    {
        while (running)
        {
            IEnumerator routine = routines.Peek();
            bool moved = routine.MoveNext();
            if (!running) return;
            if (!moved)
            {
                routines.Pop();
                if (routines.Count > 0) continue;
                finish();
                return;
            }
            object current = routine.Current;
            if (current is IEnumerator nested)
            {
                routines.Push(nested);
                continue;
            }
            if (current is Coroutine other && other.finished) continue;
            waitingOn = current;
            waitFrame = EngineHost.frameCount;
            if (current is WaitForSeconds wait) resumeAt = Time.scaledTime + wait.seconds;
            else if (current is WaitForSecondsRealtime realtimeWait) resumeAt = Time.realTime + realtimeWait.seconds;
            else if (current is Coroutine child) child.waiters.Add(this);
            return;
        }
    }

    private void finish()
    {
        running = false;
        finished = true;
        foreach (Coroutine waiter in waiters)
        {
            if (waiter.running && waiter.waitingOn == this)
            {
                waiter.waitingOn = null;
                waiter.advance();
            }
        }
    }
}
