using DG.Tweening;
using UnityEngine;

/// <summary>
/// The sponsor's gift bot; a tap opens its gift.
/// </summary>
public class BBotPickup : BPickup
{
    /// <summary>
    /// Starts wandering around _center.
    /// </summary>
    public void StartMovingAround(Vector3 _center)
    {
        transform.DOMoveX(_center.x + 300f, 2f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
        transform.DOMoveY(_center.y + 120f, 1.3f).SetEase(Ease.InOutQuad).SetLoops(-1, LoopType.Yoyo);
    }

    protected override void collect()
    {
        BattleManager.CurrentGameState = GameState.ObjectiveEvent;
        BGiftOverlay.SpawnGift(GiftSpawner.GetItemForWinAPrizeGift()).OnClose = () => BattleManager.CurrentGameState = GameState.Navigation;
    }
}
