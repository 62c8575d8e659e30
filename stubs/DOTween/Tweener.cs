// Stand-in for DOTween: tweeners moving one value or shaking a rotation.
using System;
using UnityEngine;

namespace DG.Tweening;

public abstract class Tweener : Tween
{
    internal Tweener(object _target, float _duration) : base(_target, _duration) { }

    internal override void render(float _time)
    {
        if (_time < delay - Epsilon && !startupDone) return;
        if (!startupDone)
        {
            startupDone = true;
            startup();
        }
        locate(_time, out int loop, out float position);
        float fraction = duration > 0f ? position / duration : 1f;
        apply(isBackward(loop) ? 1f - fraction : fraction);
    }

    internal abstract void startup();

    internal abstract void apply(float _fraction);

    internal abstract void setFrom();
}

internal sealed class ValueTweener<T>(object _target, DOGetter<T> _getter, DOSetter<T> _setter, T _endValue, float _duration, Func<T, T, float, T> _lerp, Func<T, T, T> _add)
    : Tweener(_target, _duration)
{
    private T startValue;
    private T endValue = _endValue;

    internal override void startup()
    {
        startValue = _getter();
        if (isRelative) endValue = _add(startValue, endValue);
    }

    internal override void apply(float _fraction) => _setter(_lerp(startValue, endValue, EaseManager.Evaluate(ease, _fraction)));

    internal override void setFrom()
    {
        T current = _getter();
        startValue = isRelative ? _add(current, endValue) : endValue;
        endValue = current;
        startupDone = true;
        _setter(startValue);
    }
}

// Shakes through random offsets, vibrato per second, shrinking with fadeOut; ends on the start rotation.
internal sealed class ShakeTweener(Transform _transform, float _duration, Vector3 _strength, int _vibrato, float _randomness, bool _fadeOut)
    : Tweener(_transform, _duration)
{
    private readonly Transform transform = _transform;
    private Quaternion startRotation;
    private Vector3 startAngles;
    private Vector3[] offsets;

    internal override void startup()
    {
        startRotation = transform.localRotation;
        startAngles = startRotation.eulerAngles;
        int count = Math.Max(2, (int)(_vibrato * duration));
        // The first and last offsets stay zero: the shake leaves and comes back to the start.
        offsets = new Vector3[count + 1];
        for (int i = 1; i < count; ++i)
        {
            float decay = _fadeOut ? 1f - (float)i / count : 1f;
            // Offsets alternate along the strength vector and only their length is random.
            // DOTween's shake also turns each offset's direction by up to randomness degrees.
            float side = i % 2 == 1 ? 1f : -1f;
            float spread = UnityEngine.Random.Range(1f - Mathf.Clamp01(_randomness / 180f), 1f);
            offsets[i] = _strength * (side * spread * decay);
        }
    }

    internal override void apply(float _fraction)
    {
        if (_fraction <= 0f || _fraction >= 1f)
        {
            transform.localRotation = startRotation;
            return;
        }
        float segment = _fraction * (offsets.Length - 1);
        int index = (int)segment;
        float t = EaseManager.Evaluate(ease, segment - index);
        Vector3 angles = startAngles + offsets[index] + (offsets[index + 1] - offsets[index]) * t;
        transform.localRotation = Quaternion.Euler(angles.x, angles.y, angles.z);
    }

    internal override void setFrom()
    {
        startupDone = true;
        startup();
    }
}

// Unclamped: eases may overshoot.
internal static class TweenValues
{
    internal static float LerpFloat(float _a, float _b, float _t) => _a + (_b - _a) * _t;

    internal static float LerpSnapped(float _a, float _b, float _t) => (float)Math.Round(_a + (_b - _a) * _t);

    internal static float AddFloat(float _a, float _b) => _a + _b;

    internal static Vector3 LerpVector3(Vector3 _a, Vector3 _b, float _t) => _a + (_b - _a) * _t;

    internal static Vector3 AddVector3(Vector3 _a, Vector3 _b) => _a + _b;

    internal static Color LerpColor(Color _a, Color _b, float _t)
        => new(_a.r + (_b.r - _a.r) * _t, _a.g + (_b.g - _a.g) * _t, _a.b + (_b.b - _a.b) * _t, _a.a + (_b.a - _a.a) * _t);

    internal static Color AddColor(Color _a, Color _b) => new(_a.r + _b.r, _a.g + _b.g, _a.b + _b.b, _a.a + _b.a);
}
