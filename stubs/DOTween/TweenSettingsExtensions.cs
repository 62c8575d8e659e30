// Stand-in for DOTween: the chainable tween settings.
namespace DG.Tweening;

public static class TweenSettingsExtensions
{
    public static T SetEase<T>(this T _tween, Ease _ease) where T : Tween
    {
        _tween.ease = _ease;
        return _tween;
    }

    public static T SetDelay<T>(this T _tween, float _delay) where T : Tween
    {
        _tween.delay = System.Math.Max(0f, _delay);
        return _tween;
    }

    public static T SetUpdate<T>(this T _tween, bool _isIndependentUpdate) where T : Tween
    {
        _tween.isIndependentUpdate = _isIndependentUpdate;
        return _tween;
    }

    public static T SetLoops<T>(this T _tween, int _loops) where T : Tween => _tween.SetLoops(_loops, _tween.loopType);

    public static T SetLoops<T>(this T _tween, int _loops, LoopType _loopType) where T : Tween
    {
        _tween.loops = _loops < 0 ? -1 : System.Math.Max(1, _loops);
        _tween.loopType = _loopType;
        return _tween;
    }

    public static T SetRelative<T>(this T _tween, bool _isRelative = true) where T : Tween
    {
        _tween.isRelative = _isRelative;
        return _tween;
    }

    public static T OnComplete<T>(this T _tween, TweenCallback _action) where T : Tween
    {
        _tween.onComplete = _action;
        return _tween;
    }

    public static T From<T>(this T _tween) where T : Tweener
    {
        if (_tween.isActive && !_tween.startupDone) _tween.setFrom();
        return _tween;
    }
}
