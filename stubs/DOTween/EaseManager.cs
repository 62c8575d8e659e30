// Stand-in for the DOTween tweening library: the ease curves (Robert Penner's formulas, as DOTween uses them).
using System;

namespace DG.Tweening
{
    internal static class EaseManager
    {
        private const float Overshoot = 1.70158f;

        /// <summary>
        /// Eased fraction for a linear fraction _t in [0, 1]; back eases leave [0, 1] on the way.
        /// Unset is DOTween's default ease, OutQuad.
        /// </summary>
        internal static float Evaluate(Ease _ease, float _t)
        {
            switch (_ease)
            {
                case Ease.Linear:
                    return _t;
                case Ease.InQuad:
                    return _t * _t;
                case Ease.InOutQuad:
                    return _t < 0.5f ? 2f * _t * _t : 1f - 2f * (1f - _t) * (1f - _t);
                case Ease.OutCirc:
                    return (float)Math.Sqrt(Math.Max(0f, 1f - (_t - 1f) * (_t - 1f)));
                case Ease.InBack:
                    return _t * _t * ((Overshoot + 1f) * _t - Overshoot);
                case Ease.OutBack:
                {
                    float u = _t - 1f;
                    return u * u * ((Overshoot + 1f) * u + Overshoot) + 1f;
                }
                case Ease.InOutBack:
                {
                    float s = Overshoot * 1.525f;
                    float u = 2f * _t;
                    if (u < 1f)
                    {
                        return 0.5f * (u * u * ((s + 1f) * u - s));
                    }
                    u -= 2f;
                    return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
                }
                case Ease.OutBounce:
                    return outBounce(_t);
                default:
                    return _t * (2f - _t);
            }
        }

        private static float outBounce(float _t)
        {
            if (_t < 1f / 2.75f)
            {
                return 7.5625f * _t * _t;
            }
            if (_t < 2f / 2.75f)
            {
                _t -= 1.5f / 2.75f;
                return 7.5625f * _t * _t + 0.75f;
            }
            if (_t < 2.5f / 2.75f)
            {
                _t -= 2.25f / 2.75f;
                return 7.5625f * _t * _t + 0.9375f;
            }
            _t -= 2.625f / 2.75f;
            return 7.5625f * _t * _t + 0.984375f;
        }
    }
}
