/*
 * A single reusable yes/no overlay. Awake records the scene's copy and hides it, and SpawnConfirm
 * refills its texts and callbacks and fades the background in. Each button, or Escape, hides it
 * before running the matching action.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Escape cancels.
/// </summary>
public class BGenericConfirmOverlay : BBaseOverlay
{
    private static BGenericConfirmOverlay instance;

    [SerializeField] private TextMeshProUGUI title;
    [SerializeField] private TextMeshProUGUI body;
    [SerializeField] private TextMeshProUGUI confirmLabel;

    private Action onConfirm;
    private Action onCancel;

    protected override void Awake()
    {
        base.Awake();
        instance = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Opens a yes/no overlay; either action may be null.
    /// </summary>
    public static void SpawnConfirm(string _title, string _body, string _confirmLabel, Action _onConfirm, Action _onCancel)
    {
        instance.title.text = _title;
        instance.body.text = _body;
        instance.confirmLabel.text = _confirmLabel;
        instance.onConfirm = _onConfirm;
        instance.onCancel = _onCancel;
        instance.gameObject.SetActive(true);
        // Starting from clear makes every opening fade in; SetUpdate(true) keeps the fade running
        // while time is paused.
        instance.bg.color = Color.clear;
        instance.bg.DOColor(instance.bgColor, instance.tweenTime).SetUpdate(true);
    }

    public void OnConfirm()
    {
        close(onConfirm);
    }

    public void OnCancel()
    {
        close(onCancel);
    }

    protected override void onEscape()
    {
        OnCancel();
    }

    private void close(Action _action)
    {
        // Hiding first lets the action open this overlay again without it being hidden afterwards.
        gameObject.SetActive(false);
        if (_action != null)
            _action();
    }
}
