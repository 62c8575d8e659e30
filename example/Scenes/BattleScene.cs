// The host's part: the battle pieces of the "Gameplay" scene and its prefabs, built in code.
using UnityEngine;

public static class BattleScene
{
    public static void AddPlayerParts(GameObject _player)
    {
    }

    public static void AddEnemyParts(GameObject _enemy, EnemyType _type)
    {
    }

    public static void AddBattleUI(Transform _canvas)
    {
    }
}
