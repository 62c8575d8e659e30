/*
 * Calls doAction every timeInterval seconds from battle start until battle end, skipping ticks
 * while paused or outside the Battle state.
 */
using System.Collections;
using UnityEngine;

public class BTimeBasedFrienlyMonster : BBaseFriendlyMonster
{
	[SerializeField]
	private float timeInterval;

	protected override void onStartBattle()
	{
		base.onStartBattle();
		StartCoroutine(waitForTimeBasedAction(timeInterval));
	}

	protected override void onEndBattle()
	{
		// This is what ends the otherwise endless wait loop.
		StopAllCoroutines();
		base.onEndBattle();
	}

	private IEnumerator waitForTimeBasedAction(float _time)
	{
		while (true)
		{
			yield return new WaitForSeconds(_time);
			if (!isPaused && BattleManager.CurrentGameState == GameState.Battle)
			{
				doAction();
			}
		}
	}
}
