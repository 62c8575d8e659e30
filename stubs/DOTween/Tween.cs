// Stand-in for DOTween: the base of every tween.
using System;

namespace DG.Tweening;

public abstract class Tween
{
    internal const float Epsilon = 0.0001f;

    internal object target;
    internal float duration;
    internal float delay;
    internal int loops = 1;
    internal LoopType loopType = LoopType.Restart;
    internal Ease ease = Ease.OutQuad;
    internal bool isRelative;
    internal bool isIndependentUpdate;
    internal TweenCallback onComplete;
    internal Sequence parent;
    internal bool isActive = true;
    internal bool isPlaying = true;
    internal bool startupDone;
    internal bool completedInSequence;
    private float elapsed;

    internal Tween(object _target, float _duration)
    {
        target = _target;
        duration = Math.Max(0f, _duration);
        DOTween.add(this);
    }

    internal virtual float loopDuration => duration;

    internal float fullDuration => delay + loopDuration * Math.Max(1, loops);

    // Complete only for finite loops, as in DOTween; a tween in a sequence is not killed on its own.
    public void Kill(bool _complete = false)
    {
        if (!isActive || parent != null) return;
        if (_complete && loops >= 0)
        {
            complete();
            return;
        }
        DOTween.remove(this);
        markKilled();
    }

    /// <summary>
    /// Play and Pause return nothing here, unlike DOTween, where they return the tween so calls can
    /// be chained.
    /// </summary>
    public void Play() => isPlaying = true;

    public void Pause() => isPlaying = false;

    internal void update(float _delta)
    {
        elapsed += _delta;
        if (loops >= 0 && elapsed >= fullDuration - Epsilon) complete();
        else render(elapsed);
    }

    internal void complete()
    {
        elapsed = fullDuration;
        render(elapsed);
        DOTween.remove(this);
        markKilled();
        onComplete?.Invoke();
    }

    internal virtual void markKilled() => isActive = false;

    // Start values are captured the first time the delay is over.
    internal abstract void render(float _time);

    internal void locate(float _time, out int _loop, out float _position)
    {
        float length = loopDuration;
        float time = Math.Max(0f, _time - delay);
        if ((loops >= 0 && time >= length * loops - Epsilon) || length <= 0f)
        {
            _loop = Math.Max(0, loops - 1);
            _position = length;
            return;
        }
        _loop = (int)(time / length);
        _position = time - _loop * length;
    }

    internal bool isBackward(int _loop) => loopType == LoopType.Yoyo && _loop % 2 == 1;
}
