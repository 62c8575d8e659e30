// The host's part: the battle pieces of the "Gameplay" scene and its prefabs, built in code.
using TMPro;
using UnityEngine;

public static class BattleScene
{
    public static void AddPlayerParts(GameObject _player)
    {
    }

    /// <summary>
    /// Brutes are the toughest, flyers the frailest; the big ones have twice the health, hit
    /// half again as hard and drop three times the coins.
    /// </summary>
    public static void AddEnemyParts(GameObject _enemy, EnemyType _type)
    {
        int big = (int)_type / 3;
        int kind = (int)_type % 3;
        BEnemyAgent agent = _enemy.GetComponent<BEnemyAgent>();
        SceneKit.Set(agent, "maxHealth", (130f - 15f * kind) * (1 + big));
        SceneKit.Set(agent, "damage", (12f - 2f * kind) * (1f + 0.5f * big));
        SceneKit.Set(agent, "goldYield", 3 + 6 * big);
    }

    /// <summary>
    /// Canvas positions are from the screen's centre.
    /// </summary>
    public static void AddBattleUI(Transform _canvas)
    {
        GameObject input = SceneKit.MakeUI("PlayerInput", _canvas);
        GameObject battle = SceneKit.MakeUI("BattleUI", input.transform);
        GameObject hud = SceneKit.MakeUI("HUD", input.transform);
        GameObject popup = SceneKit.MakeUI("HealthChangePopup");
        EngineHost.MakeAsset(popup);
        BPlayerInput playerInput = SceneKit.Add<BPlayerInput>(input, "battleUI", battle, "hud", hud,
            "attackButton", SceneKit.MakeImage("AttackButton", battle.transform, 480f, 0f, "attack_button").gameObject,
            "blockButton", SceneKit.MakeImage("BlockButton", battle.transform, -480f, 0f, "block_button").gameObject,
            "staminaBar", SceneKit.MakeImage("StaminaBar", battle.transform, 0f, -460f, "stamina_bar").transform,
            "portrait", SceneKit.MakeButton("Portrait", hud.transform, null, -860f, 440f).transform,
            "popupPrefab", SceneKit.Add<BHealthChangePopup>(popup, "text", popup.AddComponent<TextMeshProUGUI>(), "healthDown", Color.red, "healthUp", new Color(0f, 1f, 0f)));
        SceneKit.MakeButton("PauseButton", hud.transform, playerInput.Pause, 860f, 440f);
        hud.transform.GetChild(0).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(playerInput.OpenGirlSelect);
    }
}
