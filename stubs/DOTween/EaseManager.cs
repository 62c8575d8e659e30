// Stand-in for DOTween: the ease curves (Robert Penner's, as DOTween has them).
using System;

namespace DG.Tweening;

internal static class EaseManager
{
    /// <summary>
    /// Fixed here, whereas DOTween lets SetEase pass a different overshoot for back eases.
    /// </summary>
    private const float Overshoot = 1.70158f;

    // OutQuad, DOTween's default, is the last arm; back eases leave [0, 1] on the way.
    internal static float Evaluate(Ease _ease, float _t) => _ease switch
    {
        Ease.Linear => _t,
        Ease.InQuad => _t * _t,
        Ease.InOutQuad => _t < 0.5f ? 2f * _t * _t : 1f - 2f * (1f - _t) * (1f - _t),
        Ease.OutCirc => (float)Math.Sqrt(Math.Max(0f, 1f - (_t - 1f) * (_t - 1f))),
        Ease.InBack => _t * _t * ((Overshoot + 1f) * _t - Overshoot),
        Ease.OutBack => (_t - 1f) * (_t - 1f) * ((Overshoot + 1f) * (_t - 1f) + Overshoot) + 1f,
        Ease.InOutBack => inOutBack(2f * _t),
        Ease.OutBounce => outBounce(_t),
        _ => _t * (2f - _t)
    };

    private static float inOutBack(float _u)
    {
        const float s = Overshoot * 1.525f;
        if (_u < 1f) return 0.5f * (_u * _u * ((s + 1f) * _u - s));
        _u -= 2f;
        return 0.5f * (_u * _u * ((s + 1f) * _u + s) + 2f);
    }

    private static float outBounce(float _t)
    {
        float arc(float _start, float _top) => 7.5625f * (_t - _start) * (_t - _start) + _top;
        return _t < 1f / 2.75f ? arc(0f, 0f)
            : _t < 2f / 2.75f ? arc(1.5f / 2.75f, 0.75f)
            : _t < 2.5f / 2.75f ? arc(2.25f / 2.75f, 0.9375f)
            : arc(2.625f / 2.75f, 0.984375f);
    }
}
