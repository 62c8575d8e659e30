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

        EnemyCollectionData enemyData = ScriptableObject.CreateInstance<EnemyCollectionData>();
        EnemyWeight weights = new EnemyWeight();
        foreach (EnemyType type in Enum.GetValues(typeof(EnemyType)))
        {
            string field = char.ToLower(type.ToString()[0]) + type.ToString().Substring(1);
            Set(enemyData, field, enemy(type.ToString(), type));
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
            EngineHost.RegisterResource("Prefabs/EnvironmentAsset/" + env + "EnemyData", enemyData);
        }

        GameObject tutorialEnemy = enemy("TutorialEnemy", EnemyType.Brute);
        tutorialEnemy.AddComponent<BTutorialAI>();
        NavEnvSoundEffectsData effects = ScriptableObject.CreateInstance<NavEnvSoundEffectsData>();
        effects.EnterSecretRoomSound = new AudioClip("EnterSecretRoom");
        GameObject gift = asset("Gift");
        gift.AddComponent<BGiftPickup>();
        GameObject bot = asset("GiftBot");
        bot.AddComponent<BBotPickup>();
        GiftPrefabs gifts = new GiftPrefabs
        {
            BlossomGiftPrefab = asset("BlossomGift"),
            BubblesGiftPrefab = asset("BubblesGift"),
            ButtercupGiftPrefab = asset("ButtercupGift"),
            BlissGiftPrefab = asset("BlissGift"),
            GiftPrefab = gift,
            SponsorshipPrefab = bot,
        };
        BWorldMapGenerator generator = Add<BWorldMapGenerator>(Make("WorldMap"), "secretSparkle", asset("SecretSparkle"), "giftPickupPrefabs", gifts,
            "effectsData", effects, "tutorialEnemy", tutorialEnemy, "tutorialStartRoom", asset("TutorialStartRoom"));
        foreach (string vo in new[] { "blossomToBubblesVO", "blossomToButtercupVO", "bubblesToBlossomVO", "bubblesToButtercupVO", "buttercupToBlossomVO", "buttecupToBubblesVO", "allGirlsToBlissVO" })
        {
            Set(generator, vo, new AudioClip(vo, 2f));
        }

        Add<BattleManager>(Make("BattleManager"));
        Add<BDifficultyManager>(Make("DifficultyManager"), "weights", weights);
        GameObject coin = asset("Coin");
        Add<BPickup>(coin, "currency", CurrencyType.Coin);
        GameObject shard = asset("HeartShard");
        Add<BPickup>(shard, "currency", CurrencyType.Shard);
        Add<BCurrencyPool>(Make("CurrencyPool"), "coinPrefab", coin, "heartShardPrefab", shard);
        Make("HiddenPFXCoinManager").AddComponent<BHiddenPFXCoinManager>();

        GameObject player = agent("Player");
        player.AddComponent<BPlayerAgent>();
        BattleScene.AddPlayerParts(player);
        GameObject[] monsters = new GameObject[5];
        foreach (FriendlyMonsterType type in Enum.GetValues(typeof(FriendlyMonsterType)))
        {
            GameObject monster = asset(type.ToString(), false);
            monster.transform.localPosition = new Vector3(-250f, 0f, 0f);
            Make("Sprite", monster.transform).AddComponent<SpriteRenderer>().sprite = new Sprite(type + "Sprite");
            Make("Shadow", monster.transform, 0f, -60f).AddComponent<SpriteRenderer>().sprite = new Sprite("Shadow");
            if (type == FriendlyMonsterType.Patron)
            {
                Add<BPatronFriendlyMonster>(monster, "maxThrows", 3, "timeInterval", 1.5f, "tweenTime", 0.3f);
            }
            else
            {
                Add<BBaseFriendlyMonster>(monster, "tweenTime", 0.3f);
            }
            monsters[(int)type] = monster;
        }
        Add<BGameplayInit>(Make("GameplayInit"), "playerPrefab", player, "friendlyMonsterPrefabs", monsters);

        Transform canvas = MakeUI("Canvas", null, 960f, 540f, 1920f, 1080f).transform;
        GameObject pressHand = Make("PressHand");
        GameObject pointHand = Make("PointHand");
        Add<BTutorialManager>(Make("TutorialManager"), "swipeHand", Make("SwipeHand").AddComponent<tk2dSprite>(),
            "pressHand", pressHand.AddComponent<SpriteRenderer>(), "pointHand", pointHand.AddComponent<SpriteRenderer>(),
            "tutorialTextBacking", MakeImage("TutorialTextBacking", canvas, 0f, 400f), "tutorialText", MakeText("TutorialText", canvas, "", 0f, 400f),
            "attackGlow", MakeImage("AttackGlow", canvas, 480f), "blockGlow", MakeImage("BlockGlow", canvas, -480f),
            "blossomUghVO", new AudioClip("BlossomUgh"), "bubblesUghVO", new AudioClip("BubblesUgh"), "buttercupUghVO", new AudioClip("ButtercupUgh"));

        PauseOverlayScene.Add(canvas);
        BattleScene.AddBattleUI(canvas);
        if (canvas.GetComponentInChildren<BPlayerInput>(true) == null)
        {
            canvas.gameObject.AddComponent<BPlayerInput>();
        }

        GameObject dialog = MakeUI("DialogOverlay", canvas, 0f, -300f, 1920f, 400f);
        Add<BDialogOverlay>(dialog, "speakerText", MakeText("DialogSpeaker", dialog.transform, "", -700f, 120f),
            "lineText", MakeText("DialogLine", dialog.transform), "nextButton", MakeButton("DialogNextButton", dialog.transform));

        GameObject giftOverlay = asset("GiftOverlay", false, true);
        Add<BGiftOverlay>(giftOverlay, "giftButton", MakeButton("GiftButton", giftOverlay.transform), "prizeText", MakeText("PrizeText", giftOverlay.transform, "A gift!", 0f, 200f));
        EngineHost.RegisterResource("Prefabs/UI/GiftOverlay", giftOverlay);
        GameObject girlSelect = asset("GirlSelectOverlay", false, true);
        Add<BGirlSelectOverlay>(girlSelect, "girlButtons", new[] { MakeButton("BlossomButton", girlSelect.transform, null, -500f),
            MakeButton("BubblesButton", girlSelect.transform), MakeButton("ButtercupButton", girlSelect.transform, null, 500f) });
        EngineHost.RegisterResource("Prefabs/UI/GirlSelectOverlay", girlSelect);
    }

    private static GameObject asset(string _name, bool _sprite = true, bool _ui = false)
    {
        GameObject go = _ui ? MakeUI(_name, null, 960f, 540f, 1920f, 1080f) : new GameObject(_name);
        EngineHost.MakeAsset(go);
        if (_sprite)
        {
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(_name);
        }
        return go;
    }

    /// <summary>
    /// A prefab with a "Body" child holding its SkeletonAnimation and MeshRenderer.
    /// </summary>
    private static GameObject agent(string _name)
    {
        GameObject go = asset(_name, false);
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
