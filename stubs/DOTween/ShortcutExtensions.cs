// Stand-in for DOTween: the shortcut tweens and DOKill.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public static class ShortcutExtensions
{
    public static Tweener DOFade(this Graphic _target, float _endValue, float _duration) => alpha(_target, () => _target.color, _c => _target.color = _c, _endValue, _duration);

    public static Tweener DOColor(this Graphic _target, Color _endValue, float _duration) => color(_target, () => _target.color, _c => _target.color = _c, _endValue, _duration);

    public static Tweener DOFade(this SpriteRenderer _target, float _endValue, float _duration) => alpha(_target, () => _target.color, _c => _target.color = _c, _endValue, _duration);

    public static Tweener DOFade(this tk2dBaseSprite _target, float _endValue, float _duration) => alpha(_target, () => _target.color, _c => _target.color = _c, _endValue, _duration);

    /// <summary>
    /// Any _endValue is used as given, so the volume can be tweened below 0 or above 1; DOTween's
    /// own AudioSource DOFade clamps the target volume to the 0 to 1 range first.
    /// </summary>
    public static Tweener DOFade(this AudioSource _target, float _endValue, float _duration) => number(_target, () => _target.volume, _v => _target.volume = _v, _endValue, _duration, false);

    public static Tweener DOLocalMoveX(this Transform _target, float _endValue, float _duration)
        => number(_target, () => _target.localPosition.x, _v => { Vector3 p = _target.localPosition; p.x = _v; _target.localPosition = p; }, _endValue, _duration, false);

    public static Tweener DOLocalMoveY(this Transform _target, float _endValue, float _duration)
        => number(_target, () => _target.localPosition.y, _v => { Vector3 p = _target.localPosition; p.y = _v; _target.localPosition = p; }, _endValue, _duration, false);

    public static Tweener DOMoveX(this Transform _target, float _endValue, float _duration)
        => number(_target, () => _target.position.x, _v => { Vector3 p = _target.position; p.x = _v; _target.position = p; }, _endValue, _duration, false);

    public static Tweener DOMoveY(this Transform _target, float _endValue, float _duration, bool _snapping = false)
        => number(_target, () => _target.position.y, _v => { Vector3 p = _target.position; p.y = _v; _target.position = p; }, _endValue, _duration, _snapping);

    public static Tweener DOScale(this Transform _target, Vector3 _endValue, float _duration)
        => new ValueTweener<Vector3>(_target, () => _target.localScale, _v => _target.localScale = _v, _endValue, _duration, TweenValues.LerpVector3, TweenValues.AddVector3);

    public static Tweener DOScale(this Transform _target, float _endValue, float _duration) => _target.DOScale(new Vector3(_endValue, _endValue, _endValue), _duration);

    public static Tweener DOShakeRotation(this Transform _target, float _duration, Vector3 _strength, int _vibrato = 10, float _randomness = 90f, bool _fadeOut = true)
        => new ShakeTweener(_target, _duration, _strength, _vibrato, _randomness, _fadeOut);

    public static Tweener DOAnchorPosX(this RectTransform _target, float _endValue, float _duration)
        => number(_target, () => _target.anchoredPosition.x, _v => { Vector2 p = _target.anchoredPosition; p.x = _v; _target.anchoredPosition = p; }, _endValue, _duration, false);

    public static int DOKill(this Component _target, bool _complete = false) => DOTween.KillTarget(_target, _complete);

    private static Tweener number(object _target, DOGetter<float> _getter, DOSetter<float> _setter, float _endValue, float _duration, bool _snapping)
        => new ValueTweener<float>(_target, _getter, _setter, _endValue, _duration, _snapping ? TweenValues.LerpSnapped : TweenValues.LerpFloat, TweenValues.AddFloat);

    // Only the alpha moves; the other channels stay as they are when applied.
    private static Tweener alpha(object _target, DOGetter<Color> _getter, DOSetter<Color> _setter, float _endValue, float _duration)
        => number(_target, () => _getter().a, _a => { Color c = _getter(); c.a = _a; _setter(c); }, _endValue, _duration, false);

    private static Tweener color(object _target, DOGetter<Color> _getter, DOSetter<Color> _setter, Color _endValue, float _duration)
        => new ValueTweener<Color>(_target, _getter, _setter, _endValue, _duration, TweenValues.LerpColor, TweenValues.AddColor);
}
