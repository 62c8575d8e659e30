using UnityEngine;

/// <summary>
/// The equipped friendly monster, beside the player; it acts during battles. Its first child is
/// the monster's sprite.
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
    }
}
