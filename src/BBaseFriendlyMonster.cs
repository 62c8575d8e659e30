using DG.Tweening;
using UnityEngine;

/// <summary>
/// The equipped friendly monster, beside the player; it acts during battles. Its first child is
/// the monster's sprite and its second the shadow. BattleManager calls onStartBattle and onEndBattle
/// by message as battles start and end.
/// </summary>
public class BBaseFriendlyMonster : MonoBehaviour
{
    [SerializeField]
    protected float tweenTime;

    protected bool isPaused;

    /// <summary>
    /// The sprite child's resting place, where it returns after each action.
    /// </summary>
    protected Vector3 originalFMLocalPos;

    private void Awake()
    {
        originalFMLocalPos = transform.GetChild(0).localPosition;
    }

    public void SetPaused(bool _paused)
    {
        isPaused = _paused;
    }

    protected virtual void onStartBattle()
    {
    }

    protected virtual void onEndBattle()
    {
    }

    protected virtual void doAction()
    {
    }

    /// <summary>
    /// Bounces the shadow along with a jump of the sprite.
    /// </summary>
    protected void doShadowBounce()
    {
        transform.GetChild(1).DOScale(0.8f, tweenTime).SetLoops(2, LoopType.Yoyo);
    }
}
