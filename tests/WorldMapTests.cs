/*
 * Moves through the world map by simulated drags and checks rooms, progress, pickups and enemy
 * picks. start enters Gameplay past the tutorial with Blossom active and runs an optional setup
 * before the scene loads. swipe drags from the screen centre by the given offset, and winBattle
 * ends the current fight through the battle manager so the next swipe can move on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WorldMapTests
{
    /// <summary>
    /// Read again on each use, since the dragger's current room changes with every move.
    /// </summary>
    private static RoomNode room => BWorldMapDragger.Instance.CurrentRoom;

    private static void start(Action _setup = null)
    {
        World.Start("Gameplay", () =>
        {
            BTutorialManager.InTutorial = false;
            BTutorialManager.RoomsTillFirstHeartShard = -1;
            PlayerManager.UnlockGirl(PPG.Blossom);
            PlayerManager.SetActiveGirl(PPG.Blossom);
            _setup?.Invoke();
        });
        EngineHost.Run(0.5f);
    }

    private static void swipe(float _x, float _y)
    {
        EngineHost.TouchDown(new Vector2(960f, 540f));
        EngineHost.TouchMove(new Vector2(960f + _x, 540f + _y));
        EngineHost.TouchUp();
        EngineHost.Run(1f);
    }

    private static void swipeToBattle()
    {
        for (int i = 0; i < 5 && !BattleManager.InBattle; i++)
            swipe(-500f, 0f);
        Assert.True(BattleManager.InBattle);
    }

    private static void winBattle()
    {
        // The guard makes a call with no enemy lead do nothing.
        if (BattleManager.EnemyPartyLead != null)
            BattleManager.OnEnemyDefeated(BattleManager.EnemyPartyLead);
    }

    [Fact]
    public void SwipesEnterNewAndHiddenRooms()
    {
        start();
        ConnectedRooms rooms = Object.FindObjectOfType<BWorldMapGenerator>().Rooms;
        RoomNode head = rooms.Head;
        // In this two-finger gesture, the first finger lifts and the second moves only 20 px,
        // which must not change rooms.
        EngineHost.TouchDown(new Vector2(1000f, 540f));
        EngineHost.TouchDown(new Vector2(400f, 540f), 1);
        EngineHost.TouchUp();
        EngineHost.TouchMove(new Vector2(420f, 540f), 1);
        EngineHost.TouchUp(1);
        EngineHost.Run(1f);
        Assert.Same(head, room);
        // Each left drag enters the old tail, adds one to progress and appends a new tail. From
        // the second drag on, the original head has been destroyed, so its handle reads null.
        for (uint i = 1; i <= 3; i++)
        {
            RoomNode tail = rooms.Tail;
            swipe(-500f, 0f);
            Assert.Equal(i, PlayerManager.GlobalProgress);
            Assert.Same(tail, room);
            Assert.Same(tail.Right, rooms.Tail);
            Assert.Equal(i > 1, head.Handle == null);
            winBattle();
        }

        // Goes up to 20 more rooms until one has a hidden neighbour above or below.
        for (int i = 0; i < 20 && room.Up == null && room.Down == null; i++)
        {
            swipe(-500f, 0f);
            winBattle();
        }
        RoomNode regular = room;
        uint progress = PlayerManager.GlobalProgress;
        // A downward drag enters the room above and an upward drag the room below. Going there and
        // back leaves progress unchanged.
        float toHidden = regular.Up != null ? -500f : 500f;
        swipe(0f, toHidden);
        Assert.True(room.IsSpecialRoom);
        Assert.Same(regular, room.Up ?? room.Down);
        swipe(0f, -toHidden);
        Assert.Same(regular, room);
        Assert.Equal(progress, PlayerManager.GlobalProgress);
    }

    [Fact]
    public void TheFirstHeartShardLiesAQuarterRoomRightOfItsRoomOnAnyScreenWidth()
    {
        start(() => BTutorialManager.RoomsTillFirstHeartShard = 0);
        // On a 1280-wide screen the shard still lands 480 to the right of its room, so the offset
        // doesn't scale with screen width. The finally block restores the width even if the swipe
        // throws.
        Screen.width = 1280;
        try
        {
            swipe(-500f, 0f);
        }
        finally
        {
            Screen.width = 1920;
        }
        Assert.Equal(room.Handle.position.x + 480f, Object.FindObjectOfType<BGiftPickup>().transform.position.x);
    }

    [Fact]
    public void TropicalsEndUnlocksAGirlAndReloadsInVolcano()
    {
        // Starting one room short of the environment's end, a single swipe reaches it. After the
        // dialog the map is rebuilt in Volcano, so the old generator reads as destroyed.
        start(() => PlayerManager.GlobalProgressUnclamped = EnvironmentManager.RoomsPerEnvironment - 1);
        BWorldMapGenerator generator = Object.FindObjectOfType<BWorldMapGenerator>();
        swipe(-500f, 0f);
        Assert.True(PlayerManager.IsGirlUnlocked(PPG.Bubbles));
        for (int i = 0; i < 3; i++)
            Program.click("DialogNextButton");
        EngineHost.Run(3f);
        Assert.True(generator == null);
        Assert.Equal(EnvironmentManager.EnvironmentType.Volcano, EnvironmentManager.CurrentEnvironment);
        Assert.Equal(1u, BGameplayInit.Score);
        Assert.True(BGameCenterManager.SurvivedTropical);
    }

    [Fact]
    public void DefeatedEnemiesDropGoldToCollect()
    {
        start();
        swipeToBattle();
        BEnemyAgent enemy = BattleManager.EnemyPartyLead;
        // Each unit of gold drops one pickup. Except keeps only the pickups made by this defeat,
        // and clicking each one adds exactly the gold to the coins.
        int gold = enemy.GetGoldYield();
        Assert.NotEqual(0, gold);
        BPickup[] before = Object.FindObjectsOfType<BPickup>();
        BattleManager.OnEnemyDefeated(enemy);
        EngineHost.Run(1f);
        BPickup[] coins = Object.FindObjectsOfType<BPickup>().Except(before).ToArray();
        Assert.Equal(gold, coins.Length);

        uint owned = PlayerManager.Instance.Coins;
        foreach (BPickup coin in coins)
            coin.SendMessage("OnMouseDown");
        Assert.Equal(owned + (uint)gold, PlayerManager.Instance.Coins);
    }

    [Fact]
    public void ThePatronThrowsMaxThrowsTimesABattle()
    {
        start(() => PlayerManager.Instance.CurrentFriendlyMonster = FriendlyMonsterType.Patron);
        Assert.NotNull(BPlayerAgent.FmInstance.GetComponent<BPatronFriendlyMonster>());
        for (int battle = 0; battle < 2; battle++)
        {
            swipeToBattle();
            // With the enemy paused, the battle lasts the full ten seconds, in which the patron
            // throws three pickups. The second battle shows that the count starts again.
            BattleManager.EnemyPartyLead.SetAIPause(true);
            int before = Object.FindObjectsOfType<BPickup>().Length;
            EngineHost.Run(10f);
            Assert.Equal(3, Object.FindObjectsOfType<BPickup>().Length - before);
            winBattle();
        }
    }

    [Fact]
    public void NoPickWeighsZero()
    {
        start();
        // SceneKit.Set writes the named fields so that only Flower and BigBrute get a weight, and
        // 1000 picks yield exactly these two. Ordering by enum value expects Flower before
        // BigBrute.
        EnemyWeight weights = new EnemyWeight();
        SceneKit.Set(weights, "flowerWeight", 1f);
        SceneKit.Set(weights, "bigBruteWeight", 2f);
        SceneKit.Set(BDifficultyManager.Instance, "weights", weights);
        HashSet<EnemyType> picked = new HashSet<EnemyType>();
        for (int i = 0; i < 1000; i++)
            picked.Add(BDifficultyManager.Instance.EnemyToSpawn);
        Assert.Equal(new[] { EnemyType.Flower, EnemyType.BigBrute }, picked.OrderBy(_t => _t));
    }
}
