// The host's part: the "Gameplay" scene as Unity would load it, built in code, with its prefabs and
// the environments' data registered as Resources.
using System;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class GameplayScene
{
    public static void Build()
    {
        GameObject camera = Make("MainCamera");
        Add<tk2dCamera>(camera, "nativeResolutionWidth", 1920, "nativeResolutionHeight", 1080);
        Add<BWorldMapDragger>(camera, "moveTime", 0.4f, "minSwipe", 100f);

        EnemyCollectionData enemies = ScriptableObject.CreateInstance<EnemyCollectionData>();
        EnemyWeight weights = new EnemyWeight();
        foreach (EnemyType type in Enum.GetValues(typeof(EnemyType)))
        {
            string field = char.ToLower(type.ToString()[0]) + type.ToString().Substring(1);
            Set(enemies, field, enemy(type.ToString(), type));
            Set(weights, field + "Weight", type < EnemyType.BigBrute ? 3f : 1f);
        }
        foreach (string env in new[] { "Tropical", "Volcano", "Monster" })
        {
            EnvironmentCollectionData data = ScriptableObject.CreateInstance<EnvironmentCollectionData>();
            data.startChunk = asset(env + "Start");
            data.endChunk = asset(env + "End");
            data.earnStation = asset(env + "EarnStation");
            data.healStation = asset(env + "HealStation");
            foreach (string kind in new[] { "Straight", "Up", "Down", "SecretUp", "SecretDown", "Sponsorship" })
            {
                Set(data, char.ToLower(kind[0]) + kind.Substring(1) + "s", new[] { asset(env + kind) });
            }
            EngineHost.RegisterResource("Prefabs/EnvironmentAsset/" + env + "EnvironmentData", data);
            EngineHost.RegisterResource("Prefabs/EnvironmentAsset/" + env + "EnemyData", enemies);
        }

        GameObject tutorialEnemy = enemy("TutorialEnemy", EnemyType.Brute);
        tutorialEnemy.AddComponent<BTutorialAI>();
        NavEnvSoundEffectsData effects = ScriptableObject.CreateInstance<NavEnvSoundEffectsData>();
        effects.EnterSecretRoomSound = new AudioClip("EnterSecretRoom");
        GiftPrefabs gifts = new GiftPrefabs
        {
            BlossomGiftPrefab = asset("BlossomGift"),
            BubblesGiftPrefab = asset("BubblesGift"),
            ButtercupGiftPrefab = asset("ButtercupGift"),
            BlissGiftPrefab = asset("BlissGift"),
            GiftPrefab = asset("Gift", typeof(BGiftPickup)),
            SponsorshipPrefab = asset("GiftBot", typeof(BBotPickup)),
        };
        BWorldMapGenerator generator = Add<BWorldMapGenerator>(Make("WorldMap"), "secretSparkle", asset("SecretSparkle"), "giftPickupPrefabs", gifts,
            "effectsData", effects, "tutorialEnemy", tutorialEnemy, "tutorialStartRoom", asset("TutorialStartRoom"));
        foreach (string vo in new[] { "blossomToBubblesVO", "blossomToButtercupVO", "bubblesToBlossomVO", "bubblesToButtercupVO", "buttercupToBlossomVO", "buttecupToBubblesVO", "allGirlsToBlissVO" })
        {
            Set(generator, vo, new AudioClip(vo, 2f));
        }

        GameObject player = agent("Player");
        player.AddComponent<BPlayerAgent>();
        GameObject[] monsters = new GameObject[5];
        foreach (FriendlyMonsterType type in Enum.GetValues(typeof(FriendlyMonsterType)))
        {
            GameObject monster = monsters[(int)type] = asset(type.ToString(), type == FriendlyMonsterType.Patron ? typeof(BPatronFriendlyMonster) : typeof(BBaseFriendlyMonster));
            monster.transform.localPosition = new Vector3(-250f, 0f, 0f);
            Make("Sprite", monster.transform).AddComponent<SpriteRenderer>();
            Make("Shadow", monster.transform, 0f, -60f).AddComponent<SpriteRenderer>();
            Set(monster.GetComponent<BBaseFriendlyMonster>(), "tweenTime", 0.3f);
        }
        Set(monsters[(int)FriendlyMonsterType.Patron].GetComponent<BPatronFriendlyMonster>(), "maxThrows", 3);
        Set(monsters[(int)FriendlyMonsterType.Patron].GetComponent<BPatronFriendlyMonster>(), "timeInterval", 1.5f);

        GameObject managers = Make("Managers");
        Add<BattleManager>(managers);
        Add<BDifficultyManager>(managers, "weights", weights);
        Add<BCurrencyPool>(managers, "coinPrefab", Add<BPickup>(asset("Coin"), "currency", CurrencyType.Coin).gameObject,
            "heartShardPrefab", Add<BPickup>(asset("HeartShard"), "currency", CurrencyType.Shard).gameObject);
        Add<BHiddenPFXCoinManager>(managers);
        Add<BGameplayInit>(managers, "playerPrefab", player, "friendlyMonsterPrefabs", monsters);

        Transform canvas = MakeUI("Canvas", null, 960f, 540f, 1920f, 1080f).transform;
        Image backing = MakeImage("TutorialTextBacking", canvas, 0f, 400f), attackGlow = MakeImage("AttackGlow", canvas, 480f), blockGlow = MakeImage("BlockGlow", canvas, -480f);
        TextMeshProUGUI text = MakeText("TutorialText", canvas, "", 0f, 400f);
        backing.color = Color.clear;
        attackGlow.color = blockGlow.color = text.color = new Color(1f, 1f, 1f, 0f);
        Add<BTutorialManager>(Make("TutorialManager"), "swipeHand", Make("SwipeHand").AddComponent<tk2dSprite>(),
            "pressHand", Make("PressHand").AddComponent<SpriteRenderer>(), "pointHand", Make("PointHand").AddComponent<SpriteRenderer>(),
            "tutorialTextBacking", backing, "tutorialText", text, "attackGlow", attackGlow, "blockGlow", blockGlow,
            "blossomUghVO", new AudioClip("BlossomUgh"), "bubblesUghVO", new AudioClip("BubblesUgh"), "buttercupUghVO", new AudioClip("ButtercupUgh"));
        PauseOverlayScene.Add(canvas);
        BattleScene.AddBattleUI(canvas);

        Transform dialog = MakeUI("DialogOverlay", canvas, 0f, -300f, 1920f, 400f).transform;
        Add<BDialogOverlay>(dialog.gameObject, "speakerText", MakeText("DialogSpeaker", dialog, "", -700f, 120f),
            "lineText", MakeText("DialogLine", dialog), "nextButton", MakeButton("DialogNextButton", dialog));
        Transform gift = overlay("GiftOverlay");
        Add<BGiftOverlay>(gift.gameObject, "giftButton", MakeButton("GiftButton", gift), "prizeText", MakeText("PrizeText", gift, "A gift!", 0f, 200f));
        Transform girls = overlay("GirlSelectOverlay");
        Add<BGirlSelectOverlay>(girls.gameObject, "girlButtons",
            new[] { MakeButton("BlossomButton", girls, null, -500f), MakeButton("BubblesButton", girls), MakeButton("ButtercupButton", girls, null, 500f) });
    }

    private static GameObject asset(string _name, params Type[] _components)
    {
        GameObject go = new GameObject(_name, _components);
        EngineHost.MakeAsset(go);
        if (_components.Length == 0)
        {
            go.AddComponent<SpriteRenderer>();
        }
        return go;
    }

    private static Transform overlay(string _name)
    {
        GameObject go = MakeUI(_name, null, 960f, 540f, 1920f, 1080f);
        EngineHost.MakeAsset(go);
        EngineHost.RegisterResource("Prefabs/UI/" + _name, go);
        return go.transform;
    }

    /// <summary>
    /// A prefab with a "Body" child holding its SkeletonAnimation and MeshRenderer.
    /// </summary>
    private static GameObject agent(string _name)
    {
        GameObject go = new GameObject(_name);
        EngineHost.MakeAsset(go);
        GameObject body = Make("Body", go.transform);
        SkeletonDataAsset skeleton = ScriptableObject.CreateInstance<SkeletonDataAsset>();
        skeleton.name = _name + "Skeleton";
        Add<SkeletonAnimation>(body, "skeletonDataAsset", skeleton);
        body.AddComponent<MeshRenderer>();
        return go;
    }

    private static GameObject enemy(string _name, EnemyType _type)
    {
        GameObject go = agent(_name);
        go.AddComponent<BEnemyAgent>();
        BattleScene.AddEnemyParts(go, _type);
        return go;
    }
}
