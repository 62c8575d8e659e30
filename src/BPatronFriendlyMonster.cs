/*
 * A friendly monster that, on each timed action, hops up and drops gold at a random spot in the
 * current room, up to maxThrows times per battle.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class BPatronFriendlyMonster : BTimeBasedFrienlyMonster
{
	[SerializeField]
	private int maxThrows;
	private int throwCount;

	protected override void onStartBattle()
	{
		base.onStartBattle();
		throwCount = 0;
	}

	protected override void doAction()
	{
		// Once the cap is reached, later actions do nothing until onStartBattle resets the count.
		if (throwCount < maxThrows)
		{
			throwCount++;
			Transform fm = transform.GetChild(0);
			fm.DOLocalMoveY(100f, tweenTime).SetRelative().SetEase(Ease.OutQuad).OnComplete(delegate
			{
				// The integer Random.Range excludes its maximum, so the offset is x from -307 to
				// 306 and y from -200 to 49.
				Vector3 position = BWorldMapDragger.Instance.CurrentRoom.Handle.transform.position + new Vector3(UnityEngine.Random.Range(-307, 307), UnityEngine.Random.Range(-200, 50), 0f);
				BCurrencyPool.CreateGoldAtLocation(position, transform.position);
				fm.DOLocalMoveY(originalFMLocalPos.y, tweenTime).SetEase(Ease.OutBounce);
			});
			doShadowBounce();
		}
	}
}
