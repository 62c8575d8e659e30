// Stand-in for DOTween: the entry point, delegates, enums and the frame tick.
using System.Collections.Generic;

namespace DG.Tweening;

public delegate void TweenCallback();

public delegate T DOGetter<out T>();

public delegate void DOSetter<in T>(T _value);

/// <summary>
/// DOTween also has Unset, sine, cubic, elastic and other eases, so this enum's numeric values
/// differ from DOTween's.
/// </summary>
public enum Ease
{
    Linear, InQuad, OutQuad, InOutQuad, OutCirc, InBack, OutBack, InOutBack, OutBounce
}

/// <summary>
/// DOTween's Incremental loop type is not here.
/// </summary>
public enum LoopType
{
    Restart, Yoyo
}

public static class DOTween
{
    private static readonly List<Tween> activeTweens = new();

    public static Sequence Sequence() => new();

    // Over a copy: a tween made by a callback first moves next tick. Safe mode: a destroyed target's tween dies silently.
    internal static void Tick(float _scaledDelta, float _unscaledDelta)
    {
        foreach (Tween tween in activeTweens.ToArray())
        {
            if (tween.isActive && isDestroyed(tween.target))
                tween.Kill();
            else if (tween.isActive && tween.isPlaying && tween.parent == null)
                tween.update(tween.isIndependentUpdate ? _unscaledDelta : _scaledDelta);
        }
    }

    internal static void Clear()
    {
        Tween[] tweens = activeTweens.ToArray();
        activeTweens.Clear();
        foreach (Tween tween in tweens)
            tween.markKilled();
    }

    internal static bool isDestroyed(object _target) => _target is UnityEngine.Object unityObject && unityObject == null;

    internal static void add(Tween _tween) => activeTweens.Add(_tween);

    internal static void remove(Tween _tween) => activeTweens.Remove(_tween);

    internal static int KillTarget(object _target, bool _complete)
    {
        int count = 0;
        foreach (Tween tween in activeTweens.ToArray())
        {
            if (tween.isActive && tween.parent == null && ReferenceEquals(tween.target, _target))
            {
                tween.Kill(_complete);
                ++count;
            }
        }
        return count;
    }
}
