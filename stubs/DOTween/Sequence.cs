// Stand-in for DOTween: a sequence playing its tweens one after the other.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

/// <summary>
/// Only Append exists here; DOTween's Sequence also has Join, Insert and Prepend.
/// </summary>
public sealed class Sequence : Tween
{
    private readonly List<Tween> children = new();
    private int renderedLoop;
    private float renderedPosition;

    internal Sequence() : base(null, 0f) => ease = Ease.Linear;

    internal override float loopDuration
    {
        get
        {
            float total = 0f;
            foreach (Tween child in children)
                total += child.fullDuration;
            return total;
        }
    }

    // Infinite loops cannot nest and become one loop, as in DOTween.
    public Sequence Append(Tween _tween)
    {
        if (_tween == null || _tween == this || !_tween.isActive || _tween.parent != null) return this;
        if (_tween.loops < 0) _tween.loops = 1;
        _tween.parent = this;
        DOTween.remove(_tween);
        children.Add(_tween);
        return this;
    }

    internal override void render(float _time)
    {
        if (_time < delay - Epsilon && !startupDone) return;
        startupDone = true;
        locate(_time, out int loop, out float position);
        // A Restart loop first plays to the end, then rewinds every child (last to first, so
        // the earliest start values win) and plays on from the beginning.
        while (renderedLoop < loop)
        {
            moveTo(visualPosition(renderedLoop, loopDuration));
            ++renderedLoop;
            foreach (Tween child in children)
                child.completedInSequence = false;
            moveTo(visualPosition(renderedLoop, 0f));
        }
        renderedLoop = loop;
        moveTo(visualPosition(loop, position));
    }

    internal override void markKilled()
    {
        base.markKilled();
        foreach (Tween child in children)
            child.markKilled();
    }

    private float visualPosition(int _loop, float _position) => isBackward(_loop) ? loopDuration - _position : _position;

    private void moveTo(float _to)
    {
        float from = renderedPosition;
        bool forward = _to >= from;
        float low = forward ? from : _to;
        float high = forward ? _to : from;
        float[] starts = new float[children.Count];
        float start = 0f;
        for (int i = 0; i < children.Count; ++i)
        {
            starts[i] = start;
            start += children[i].fullDuration;
        }
        for (int n = 0; n < children.Count; ++n)
        {
            int i = forward ? n : children.Count - 1 - n;
            Tween child = children[i];
            if (starts[i] + child.fullDuration < low || starts[i] + child.delay > high || DOTween.isDestroyed(child.target))
                continue;
            float local = Mathf.Clamp(_to - starts[i], child.delay, child.fullDuration);
            child.render(local);
            if (forward && local >= child.fullDuration - Epsilon && !child.completedInSequence)
            {
                child.completedInSequence = true;
                child.onComplete?.Invoke();
            }
        }
        renderedPosition = _to;
    }
}
