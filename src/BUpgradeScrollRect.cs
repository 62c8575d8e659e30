using System;
using DG.Tweening;
using UnityEngine;

public class BUpgradeScrollRect : MonoBehaviour
{
    private const float tweenTime = 0.3f;

    [SerializeField] private RectTransform content;

    public bool InMotion { get; private set; }

    /// <summary>
    /// Scrolls to the top, then runs _onDone.
    /// </summary>
    public void SetToTop(Action _onDone)
    {
        scrollTo(0f, _onDone);
    }

    public void SetToBottom()
    {
        scrollTo(content.rect.height - ((RectTransform)transform).rect.height, null);
    }

    /// <summary>
    /// A scroll still running is finished first, running its _onDone.
    /// </summary>
    private void scrollTo(float _y, Action _onDone)
    {
        content.DOKill(true);
        InMotion = true;
        content.DOLocalMoveY(_y, tweenTime).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            InMotion = false;
            _onDone?.Invoke();
        });
    }
}
