/*
 * Holds one inspector-set weight per enemy type and returns it through an indexer keyed by
 * EnemyType.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyWeight
{
	[SerializeField]
	private float bruteWeight;

	[SerializeField]
	private float flowerWeight;

	[SerializeField]
	private float flyerWeight;

	[SerializeField]
	private float bigBruteWeight;

	[SerializeField]
	private float bigFlowerWeight;

	[SerializeField]
	private float bigFlyerWeight;

	public float this[EnemyType _t]
	{
		get
		{
			switch (_t)
			{
			case EnemyType.Brute:
				return this.bruteWeight;
			case EnemyType.Flower:
				return this.flowerWeight;
			case EnemyType.Flyer:
				return this.flyerWeight;
			case EnemyType.BigBrute:
				return this.bigBruteWeight;
			case EnemyType.BigFlower:
				return this.bigFlowerWeight;
			case EnemyType.BigFlyer:
				return this.bigFlyerWeight;
			default:
				// Any EnemyType value other than the six listed throws, so a new enemy type needs
				// its own field and case here.
				throw new ArgumentOutOfRangeException();
			}
		}
	}
}
