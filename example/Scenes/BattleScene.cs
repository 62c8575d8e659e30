// The host's part: the battle pieces of the "Gameplay" scene and its prefabs, built in code.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class BattleScene
{
    public static void AddEnemyParts(GameObject _enemy, EnemyType _type)
    {
        int big = (int)_type / 3;
        int kind = (int)_type % 3;
        BEnemyAgent agent = _enemy.GetComponent<BEnemyAgent>();
        Set(agent, "maxHealth", (130f - 15f * kind) * (1 + big));
        Set(agent, "damage", (12f - 2f * kind) * (1f + 0.5f * big));
        Set(agent, "goldYield", 3 + 6 * big);
    }

    public static void AddBattleUI(Transform _canvas)
    {
        GameObject input = MakeUI("PlayerInput", _canvas);
        Transform battle = MakeUI("BattleUI", input.transform).transform;
        Transform hud = MakeUI("HUD", input.transform).transform;
        GameObject popup = MakeUI("HealthChangePopup");
        EngineHost.MakeAsset(popup);
        Button portrait = MakeButton("Portrait", hud, null, -860f, 440f);
        BPlayerInput playerInput = Add<BPlayerInput>(input, "battleUI", battle.gameObject, "hud", hud.gameObject,
            "attackButton", MakeImage("AttackButton", battle, 480f, 0f, "attack_button").gameObject,
            "blockButton", MakeImage("BlockButton", battle, -480f, 0f, "block_button").gameObject,
            "staminaBar", MakeImage("StaminaBar", battle, 0f, -460f, "stamina_bar").transform, "portrait", portrait.transform,
            "popupPrefab", Add<BHealthChangePopup>(popup, "text", popup.AddComponent<TextMeshProUGUI>(), "healthDown", Color.red, "healthUp", new Color(0f, 1f, 0f)));
        portrait.onClick.AddListener(playerInput.OpenGirlSelect);
        MakeButton("Pause", hud, playerInput.Pause, 860f, 440f);
    }
}
