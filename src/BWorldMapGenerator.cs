/*
 * Builds a rightward chain of room chunks for the current environment and decides what each newly
 * entered room holds. Start loads the environment and enemy data asynchronously, places the first
 * chunk, subscribes to the room-entry and enemy-defeat events, and runs the first-room setup
 * before setting WorldGenerated. Before a new room is entered, OnBeforeEnteredNewRoom appends the
 * next chunk, sometimes with a secret room above or below. It then fills the room with one of
 * these: tutorial enemies, the first heart shard, a narrative or gift objective, or enemies,
 * stations, a sponsorship bot and collectibles. After entry, onEnteredNewRoom clears old pickups,
 * trims the oldest room, advances progress and reloads the scene when the environment changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class BWorldMapGenerator : MonoBehaviour {
    /// <summary>
    /// Parented to each secret room and offset back toward the main room it hangs from (see
    /// addSecretRoomToTail).
    /// </summary>
    [SerializeField]
    private GameObject secretSparkle;

    /// <summary>
    /// Start nulls the per-girl and Bliss gift prefabs that should not appear for the current
    /// unlock state.
    /// </summary>
    [SerializeField]
    private GiftPrefabs giftPickupPrefabs;

    [SerializeField]
    private NavEnvSoundEffectsData effectsData;

    [SerializeField]
    private GameObject tutorialEnemy;

    [SerializeField]
    private GameObject tutorialStartRoom;

    /// <summary>
    /// The six girl-to-girl clips are picked by getAudioClipForNarrative from the active girl and
    /// the girl being found.
    /// </summary>
    [SerializeField]
    private AudioClip blossomToBubblesVO;

    [SerializeField]
    private AudioClip blossomToButtercupVO;

    [SerializeField]
    private AudioClip bubblesToBlossomVO;

    [SerializeField]
    private AudioClip bubblesToButtercupVO;

    [SerializeField]
    private AudioClip buttercupToBlossomVO;

    [SerializeField]
    private AudioClip buttecupToBubblesVO;

    [SerializeField]
    private AudioClip allGirlsToBlissVO;
    
    /// <summary>
    /// Moves the gold spawn box in spawnGoldInRoom 230 units below the room handle.
    /// </summary>
    private const float coinSpawnBoxYOffset = -230f;
    /// <summary>
    /// Stays false through Start's first-room setup. While false, OnBeforeEnteredNewRoom only
    /// appends a chunk and handles enemies.
    /// </summary>
    public static Boolean WorldGenerated { get; private set; }

    /// <summary>
    /// -1 means unset. Start fills them only while still -1, so these static countdowns carry over
    /// to later generator instances.
    /// </summary>
    private static int roomsTillEarnStation = -1;
    private static int roomsTillHealStation = -1;

    /// <summary>
    /// Called once an earn station has been placed, to restart its countdown.
    /// </summary>
    public static void ResetRoomsTillEarn() {
        roomsTillEarnStation = DesignValues.WorldGenerator.RoomsTillEarnStation.intValue;
    }

    public static void ResetRoomsTillHeal() {
        roomsTillHealStation = DesignValues.WorldGenerator.RoomsTillHealStation.intValue;
    }

    /// <summary>
    /// The first regular-room entry uses this up instead of removing the head, so the chain keeps
    /// one extra old room behind the player.
    /// </summary>
    private int lagRemoveRoom = 1;

    private EnvironmentCollectionData curEnvData;
    private EnemyCollectionData curEnemyData;

    private tk2dCamera tkCam;

    /// <summary>
    /// Pickups that existed just before a regular room is entered; they are cleaned up once that
    /// room has been entered.
    /// </summary>
    private BPickup[] pickupsToCleanup;

    /// <summary>
    /// Number of rooms left without enemies; 0 means the next room processed gets enemies.
    /// </summary>
    private int roomsTillNextEnemySpawn;
    /// <summary>
    /// Once set, the heal countdown stops ticking for the rest of this generator's life.
    /// </summary>
    private Boolean seenHealStationThisRun;
    /// <summary>
    /// Billboard chunk countdown, reset to 10..40 rooms.
    /// </summary>
    private int roomsTillSponsorship;
    /// <summary>
    /// Keeps two consecutive chunks from both getting secret rooms.
    /// </summary>
    private Boolean spawnedSpecialPreviousRoom;

    public ConnectedRooms Rooms { get; private set; }

    private float pickupSpawnWidth;
    private float pickupSpawnHeight;

    /// <summary>
    /// The pickup box is 22% of native width by 16% of native height; a 1000x500 native size gives
    /// 220x80.
    /// </summary>
    void Awake() {
        tkCam = FindObjectOfType<tk2dCamera>();
        pickupSpawnWidth = tkCam.nativeResolutionWidth * 0.22f;
        pickupSpawnHeight = tkCam.nativeResolutionHeight * 0.16f;
    }

    /// <summary>
    /// Loads data first, because every later step reads curEnvData or curEnemyData, then builds the
    /// first room and finally prunes gift prefabs once a girl is active.
    /// </summary>
    IEnumerator Start() {
        WorldGenerated = false;

        // For example, an environment named X gives the resource path
        // "Prefabs/EnvironmentAsset/XEnvironmentData".
        string path = string.Format("{0}{1}EnvironmentData", "Prefabs/EnvironmentAsset/", EnvironmentManager.CurrentEnvironment);
        var envAsset = Resources.LoadAsync<EnvironmentCollectionData>(path);

        yield return envAsset;

        curEnvData = (EnvironmentCollectionData)envAsset.asset;

        path = string.Format("{0}{1}EnemyData", "Prefabs/EnvironmentAsset/", EnvironmentManager.CurrentEnvironment);
        var enAsset = Resources.LoadAsync<EnemyCollectionData>(path);

        yield return enAsset;

        curEnemyData = (EnemyCollectionData) enAsset.asset;

        GameObject[] enemyPrefabs = {
            curEnemyData[EnemyType.Brute],
            curEnemyData[EnemyType.BigBrute],
            curEnemyData[EnemyType.Flower],
            curEnemyData[EnemyType.BigFlower],
            curEnemyData[EnemyType.Flyer],
            curEnemyData[EnemyType.BigFlyer],
        };

        // Loads the Spine skeleton data of each enemy type present during loading rather than at
        // its first spawn; missing types are skipped.
        foreach (GameObject enemy in enemyPrefabs) {
            if (enemy != null) {
                SkeletonAnimation skeleton = enemy.GetComponentInChildren<SkeletonAnimation>();
                skeleton.SkeletonDataAsset.GetSkeletonData(false);
            }
        }

        GameObject floor = null;

        // Tutorial uses its own start room. A progress that is a multiple of RoomsPerLoop gets the
        // start chunk: with 20 rooms per loop, progress 40 gives (60 % 20) == 0, while 41 gives a
        // straight.
        if (BTutorialManager.InTutorial) {
            floor = Instantiate(tutorialStartRoom, transform, true);
        } else if ((PlayerManager.GlobalProgress + EnvironmentManager.RoomsPerLoop) % EnvironmentManager.RoomsPerLoop == 0) {
            floor = Instantiate(curEnvData.startChunk, transform, true);
        } else {
            floor = Instantiate(curEnvData.RandomStraight, transform, true);
        }

        // Rooms must exist before the handlers are subscribed and before the first-room call
        // below, since both use it.
        Rooms = new ConnectedRooms(floor.transform);
        BWorldMapDragger.HandleBeforeEnteredNewRoom += OnBeforeEnteredNewRoom;
        BWorldMapDragger.HandleEnteredNewRoom += onEnteredNewRoom;
        BattleManager.HandleDefeatEnemy += onEnemyDefeated;

        // With the swipe-hand tutorial the first enemy waits RoomsForHand rooms, otherwise one
        // room.
        roomsTillNextEnemySpawn = BTutorialManager.Instance.ShouldShowSwipeHand ? BTutorialManager.Instance.RoomsForHand : 1;

        // The earn countdown's first fill is 10 rooms, not the design value that
        // ResetRoomsTillEarn uses.
        if (roomsTillEarnStation == -1) {
            roomsTillEarnStation = 10;
        }

        if (roomsTillHealStation == -1) {
            roomsTillHealStation = DesignValues.WorldGenerator.RoomsTillHealStation.intValue;
        }

        resetRoomsTillSponsorship();

        // Runs the new-room logic for the head while WorldGenerated is false. This appends one
        // chunk and only ticks the enemy counter, for example 1 to 0, so the second room gets the
        // first enemy.
        OnBeforeEnteredNewRoom(Rooms.Head, true);

        // Outside the tutorial, the tutorial references are dropped.
        if (!BTutorialManager.InTutorial) {
            tutorialEnemy = null;
            tutorialStartRoom = null;
        }

        // Waits one frame before other code may see WorldGenerated as true.
        yield return null;

        WorldGenerated = true;
        // Gift pruning needs the active girl, so it waits until one is set.
        while (PlayerManager.GetActiveGirl() == PPG.None) {
            yield return null;
        }

        // A girl's gift stays only if she is still locked and next in line; the Bliss gift stays
        // only in the Monster environment while Blisstina is locked.
        PPG nextInLine = PlayerManager.GetNextGirlForUnlocked();
        if (PlayerManager.IsGirlUnlocked(PPG.Blossom) || nextInLine != PPG.Blossom) {
            giftPickupPrefabs.BlossomGiftPrefab = null;
        }

        if (PlayerManager.IsGirlUnlocked(PPG.Bubbles) || nextInLine != PPG.Bubbles) {
            giftPickupPrefabs.BubblesGiftPrefab = null;
        }

        if (PlayerManager.IsGirlUnlocked(PPG.Buttercup) || nextInLine != PPG.Buttercup) {
            giftPickupPrefabs.ButtercupGiftPrefab = null;
        }

        if (PlayerManager.UnlockedBlisstina || EnvironmentManager.CurrentEnvironment != EnvironmentManager.EnvironmentType.Monster) {
            giftPickupPrefabs.BlissGiftPrefab = null;
        }

        // Frees resources unloaded during setup and forces a collection once loading is finished.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// The events are static, so unsubscribing keeps them from calling into a destroyed generator.
    /// </summary>
    void OnDestroy() {
        BWorldMapDragger.HandleBeforeEnteredNewRoom -= OnBeforeEnteredNewRoom;
        BWorldMapDragger.HandleEnteredNewRoom -= onEnteredNewRoom;
        BattleManager.HandleDefeatEnemy -= onEnemyDefeated;
    }

    /// <summary>
    /// The integer Range excludes its maximum, so this yields 10 to 40 inclusive.
    /// </summary>
    private void resetRoomsTillSponsorship() { 
        roomsTillSponsorship = UnityEngine.Random.Range(10, 41);
    }
    
    /// <summary>
    /// Spawns one coin per gold point. Each coin appears at a random offset from the current room
    /// handle (x -207..206, y -200..49) and flies to the same height at the enemy's x.
    /// </summary>
    private void onEnemyDefeated(BEnemyAgent _enemy) {
        int count = _enemy.GetGoldYield();
        for (int i = 0; i < count; i++) {
            Vector3 spawnLocation = BWorldMapDragger.Instance.CurrentRoom.Handle.transform.position + new Vector3(UnityEngine.Random.Range(-207, 207), UnityEngine.Random.Range(-200, 50), 0);
            Vector3 flyLocation = spawnLocation;
            flyLocation.x = _enemy.transform.position.x;
            BCurrencyPool.CreateGoldAtLocation(spawnLocation, flyLocation);
        }
    }

    /// <summary>
    /// Revisits (_isNewRoom false) do nothing. Special rooms skip straight to collectibles.
    /// </summary>
    private void OnBeforeEnteredNewRoom(RoomNode _aboutToEnter, Boolean _isNewRoom) {
        if (!_isNewRoom) {
            return;
        }

        Boolean justSpawnedEnemies = false;

        if (!_aboutToEnter.IsSpecialRoom) {
            // This snapshot is taken before this room's spawns, so only older pickups get cleaned
            // up after entry.
            pickupsToCleanup = FindObjectsOfType<BPickup>();
            float check = UnityEngine.Random.value;
            uint absoluteProgressTargetToUnlock = PlayerManager.GlobalProgress + BDebugOverlay.ScoreModifier;
            uint giftProgressTargetToUnlock = (uint) PlayerManager.GlobalProgressUnclamped + BDebugOverlay.ScoreModifier;
            // The next room is checked one room further on, so a swap can be seen one room early and
            // an end chunk placed.
            uint nextRoomProgressTargetToUnlock = absoluteProgressTargetToUnlock + 1;

            Boolean willSwapEnvironment = EnvironmentManager.GetEnvironmentBasedOnProgress(absoluteProgressTargetToUnlock) != EnvironmentManager.CurrentEnvironment;
            Boolean nextRoomWillSwapEnvironment = EnvironmentManager.GetEnvironmentBasedOnProgress(nextRoomProgressTargetToUnlock) != EnvironmentManager.CurrentEnvironment;

            Boolean narrativeObjective = PlayerManager.Objectives.CheckIfReachedNarrativeObjective(absoluteProgressTargetToUnlock);
            // A room that swaps environment never gets a gift objective.
            Boolean giftObjective = !willSwapEnvironment && PlayerManager.Objectives.CheckIfReachedGiftObjective(giftProgressTargetToUnlock);

            // A secret room is possible only outside the tutorial, after a chunk without one, and
            // with no objective or swap here. It then has a 15% chance if the following room does
            // not swap, and a 50/50 choice of above or below.
            Boolean willSpawnSpecialArea = !BTutorialManager.InTutorial && !spawnedSpecialPreviousRoom && !narrativeObjective && !giftObjective && !willSwapEnvironment;
            Boolean spawnSpecialRoomAbove = willSpawnSpecialArea && check <= 0.15f && !nextRoomWillSwapEnvironment;
            Boolean randomSecretAboveBool = UnityEngine.Random.value <= 0.5f;


            // Once generated, a swap room appends nothing, because the room before it already
            // appended an end chunk (the third argument). During setup a chunk is always appended.
            if (!WorldGenerated || !willSwapEnvironment) {
                addRoomToTail(spawnSpecialRoomAbove, randomSecretAboveBool, nextRoomWillSwapEnvironment && WorldGenerated);
            }

            // Tutorial rooms and the setup call get enemies only: no objectives, stations or
            // collectibles.
            if (BTutorialManager.InTutorial || !WorldGenerated) {
                spawnEnemiesIfApplicable(_aboutToEnter);
                return;
            }

            // When the first-heart-shard countdown reaches 0, this room holds only a gift whose
            // collection runs collectFirstHeartShardAction.
            if (BTutorialManager.RoomsTillFirstHeartShard == 0) {
                BattleManager.CurrentGameState = GameState.ObjectiveEvent;
                BGiftPickup firstHeartSpawned = spawnGiftPickup(_aboutToEnter);
                firstHeartSpawned.OnCollectAction = collectFirstHeartShardAction;
                return;
            }

            // True means the room was given an objective or is a swap room, so nothing else spawns
            // in it.
            if (processAnyObjective(_aboutToEnter, narrativeObjective, giftObjective, willSwapEnvironment)) {
                return;
            }

            justSpawnedEnemies = spawnEnemiesIfApplicable(_aboutToEnter);

            spawnStationsIfApplicable(_aboutToEnter, justSpawnedEnemies);

            // The gift bot countdown still ticks when this is false; only the spawn is blocked.
            Boolean canSpawnGiftBot = !BTutorialManager.InTutorial && !justSpawnedEnemies && !narrativeObjective && !giftObjective && !willSwapEnvironment;
            spawnSponsorshipBotIfApplicable(_aboutToEnter, canSpawnGiftBot);
        }

        // Reached by special rooms and by regular rooms that got no objective or swap event.
        spawnCollectibleIfApplicable(_aboutToEnter, justSpawnedEnemies);
    }

    /// <summary>
    /// Opening the gift ends the countdown with -1 and saves. Closing it plays two dialogue lines
    /// and then returns to Navigation.
    /// </summary>
    private void collectFirstHeartShardAction() {
        BGiftOverlay giftFromPickup = BGiftOverlay.SpawnGift(GiftSpawner.GiftItem.HeartShard);
        giftFromPickup.OnGiftOpenedExternalCallback = () => {
            BTutorialManager.RoomsTillFirstHeartShard = -1;
            SaveLoadManager.Save();
        };
        giftFromPickup.OnClose = () => {
            new DialogueBuilder().Add(DialogueSpeaker.HeartShard, "You found a Heart Shard! These are used on the Upgrades screen to unlock new abilities for the girls.").Add(DialogueSpeaker.HeartShard, "Heart Shards are rare and very valuable, so keep a sharp eye out for them!").SetDelay(0.25f).OnComplete(() => {
                BattleManager.CurrentGameState = GameState.Navigation;
            }).Go();
        };
    }

    /// <summary>
    /// The room count and progress advance only on first entry, and only outside the tutorial.
    /// </summary>
    private void onEnteredNewRoom(RoomNode _current, Boolean _newRoom) {
        if (!_newRoom) {
            return;
        }

        if (!_current.IsSpecialRoom) {
            if (pickupsToCleanup != null) {
                foreach (BPickup pickupToCleanup in pickupsToCleanup) {
                    pickupToCleanup.CleanUp();
                }
                pickupsToCleanup = null;
            }
            
            // With lagRemoveRoom at 1, the first regular entry keeps the head. Each later regular
            // entry destroys the oldest room and its secret rooms.
            if (lagRemoveRoom > 0)
            {
                lagRemoveRoom -= 1;
            }
            else
            {
                Rooms.RemoveFirst();
            }
        }

        if (_newRoom && !BTutorialManager.InTutorial) {
            if (_current.IsSpecialRoom) {
                BAudioManager.Instance.CreateAndPlayAudio(effectsData.EnterSecretRoomSound);
            } else {
                // Only regular rooms bring the first heart shard closer, and the count stops at 0.
                if(BTutorialManager.RoomsTillFirstHeartShard > 0) BTutorialManager.RoomsTillFirstHeartShard--;
            }

            PlayerManager.IncrementProgress(_current.IsSpecialRoom);

            // If the progress now maps to another environment, the Gameplay scene is reloaded
            // after the dialogue and delays in delayChangeEnvironment.
            EnvironmentManager.EnvironmentType newEnv = EnvironmentManager.GetEnvironmentBasedOnProgress(PlayerManager.GlobalProgress);
            Boolean swapping = newEnv != EnvironmentManager.CurrentEnvironment;
            if (swapping) {
                StartCoroutine(delayChangeEnvironment());
            }
        }

        // Saves after every new room, tutorial included.
        SaveLoadManager.Save();
    }

    /// <summary>
    /// A quarter of the native width, scaled by how much wider the screen is than the native
    /// aspect. For a 1000x500 native size on a 2400x1080 screen: (2.222 / 2) * 250 ≈ 277.8.
    /// </summary>
    public static float AgentOffset {
        get {
            float nativeScreenRatio = (float)Screen.width / (float)Screen.height;
            float baseRatio = (float)tk2dCamera.Instance.nativeResolutionWidth / (float)tk2dCamera.Instance.nativeResolutionHeight;
            return (nativeScreenRatio / baseRatio) * (tk2dCamera.Instance.nativeResolutionWidth / 4f);
        }
    }

    /// <summary>
    /// Uses the tutorial enemy, the forced debug enemy or the difficulty manager's choice. Places
    /// it AgentOffset right of the handle, lowered by half the height of its first MeshRenderer,
    /// and records it on the room.
    /// </summary>
    private void addEnemiesToRoom(RoomNode _room) {
        GameObject enemyToAdd = null;

        if (BTutorialManager.InTutorial) {
            enemyToAdd = tutorialEnemy;
        } else {
            enemyToAdd = curEnemyData[BDebugOverlay.ShouldForceEnemy ? BDebugOverlay.DebugForceEnemy : BDifficultyManager.Instance.EnemyToSpawn];
        }
        
        GameObject enemy = Instantiate(enemyToAdd);
        enemy.transform.position = _room.Handle.position + (Vector3.right * AgentOffset);

        MeshRenderer renderer = enemy.GetComponentInChildren<MeshRenderer>();
        enemy.transform.position += renderer.bounds.extents.y * Vector3.down;

        _room.Enemies.Add(enemy.GetComponent<BEnemyAgent>());
    }

    /// <summary>
    /// A secret-room prefab (up or down) overrides the end or straight choice. The billboard
    /// countdown ticks only for chunks without a secret room while the billboard sponsorship is
    /// active; at 0 it is reset and a sponsorship chunk is used instead.
    /// </summary>
    private void addRoomToTail(Boolean _hasSpecialRoomAttached, Boolean _placeAbove, Boolean _useEndChunk){
        GameObject prefab = _useEndChunk ? curEnvData.endChunk : curEnvData.RandomStraight;

        if (_hasSpecialRoomAttached) {
            prefab = _placeAbove ? curEnvData.RandomUp : curEnvData.RandomDown;
        }

        GameObject niceChunk = null;

        if (!_hasSpecialRoomAttached && roomsTillSponsorship > 0 && BSponsorshipManager.CheckIfActive("billboard")) {
            roomsTillSponsorship--;
            if (roomsTillSponsorship == 0) {
                resetRoomsTillSponsorship();
                niceChunk = Instantiate(curEnvData.RandomSponsorship, transform, true);
            }
        }

        if (niceChunk == null) {
            niceChunk = Instantiate(prefab, transform, true);
        }

        // Chunks are spaced one native screen width apart, to the right of the current tail.
        niceChunk.transform.position = Rooms.Tail.Handle.position + Vector3.right * tkCam.nativeResolutionWidth;

        Rooms.AddLast(niceChunk.transform);

        // The secret room must be attached after AddLast, so it hangs from this new tail.
        if (_hasSpecialRoomAttached) {
            spawnedSpecialPreviousRoom = true;
            addSecretRoomToTail(_placeAbove);
        } else {
            spawnedSpecialPreviousRoom = false;
        }
    }

    /// <summary>
    /// The secret room is linked vertically to the tail, not into the right chain, and placed one
    /// native height above or below it. The sparkle sits 0.6 native height back toward the main
    /// room; a height of 500 gives 300 units.
    /// </summary>
    private void addSecretRoomToTail(Boolean _placeAbove) {
        GameObject secretRoom = _placeAbove ? curEnvData.RandomSecretUp : curEnvData.RandomSecretDown;

        GameObject weirdRoom = Instantiate(secretRoom, transform, true);

        Vector3 dir = _placeAbove ? Vector3.up : Vector3.down;

        if (_placeAbove) {
            Rooms.AddAboveLast(weirdRoom.transform);
        } else {
            Rooms.AddBelowLast(weirdRoom.transform);
        }
        
        weirdRoom.transform.position = Rooms.Tail.Handle.position + dir * tkCam.nativeResolutionHeight;
        
        GameObject sparkle = Instantiate(secretSparkle, weirdRoom.transform, true);
        sparkle.transform.localPosition = -1f * dir * 1.2f * (tkCam.nativeResolutionHeight / 2);
    }

    /// <summary>
    /// Coins land in a box centred on the handle's x and 230 below it; 220x80 gives x -110..110 and
    /// y -310..-150. In special rooms each coin is also registered with the hidden coin manager if
    /// one exists.
    /// </summary>
    private void spawnGoldInRoom(RoomNode _current, int _count) {
        BHiddenPFXCoinManager hiddenSpecialManager = FindObjectOfType<BHiddenPFXCoinManager>();
        for (int i = 0; i < _count; i++) {
            Vector3 position = _current.Handle.position + new Vector3(UnityEngine.Random.Range(-pickupSpawnWidth / 2f, pickupSpawnWidth / 2f), UnityEngine.Random.Range(-pickupSpawnHeight + coinSpawnBoxYOffset, pickupSpawnHeight + coinSpawnBoxYOffset), 0);

            GameObject pickupSpawned = BCurrencyPool.CreateGoldAtLocation(position);

            if (hiddenSpecialManager != null && _current.IsSpecialRoom) {
                hiddenSpecialManager.Coins.Add(pickupSpawned);
            }
        }
    }

    /// <summary>
    /// One heart shard at the room handle, registered like the coins in spawnGoldInRoom.
    /// </summary>
    private void spawnHeartShardInRoom(RoomNode _current) {
        BHiddenPFXCoinManager hiddenSpecialManager = FindObjectOfType<BHiddenPFXCoinManager>();

        Vector3 position = _current.Handle.position;

        GameObject pickupSpawned = BCurrencyPool.CreateHeartShardAtLocation(position);

        if (hiddenSpecialManager != null && _current.IsSpecialRoom) {
            hiddenSpecialManager.Coins.Add(pickupSpawned);
        }
    }

    /// <summary>
    /// Placed AgentOffset right of and 196 below the room handle.
    /// </summary>
    private GameObject spawnNarrativeGiftPickup(PPG _girl, RoomNode _current) {
        GameObject trail = Instantiate(giftPickupPrefabs[_girl]);
        trail.transform.position = _current.Handle.position + new Vector3(BWorldMapGenerator.AgentOffset, -196f, 0.0f);

        return trail;
    }

    /// <summary>
    /// Offset a quarter of native width without the aspect scaling that AgentOffset applies.
    /// </summary>
    private BGiftPickup spawnGiftPickup(RoomNode _current) {
        GameObject trail = Instantiate(giftPickupPrefabs.GiftPrefab);
        trail.transform.position = _current.Handle.position + (Vector3.right * (tkCam.nativeResolutionWidth / 4f));

        return trail.GetComponent<BGiftPickup>();
    }

    /// <summary>
    /// Unless three girls and Blisstina are unlocked, this first waits for the dialogue overlay to
    /// open and close, so any narrative in this room finishes first. It then blocks navigation,
    /// waits 0.5 seconds, persists the score and fades to the Gameplay scene.
    /// </summary>
    private IEnumerator delayChangeEnvironment() {
        if (PlayerManager.NumberofGirlUnlocked() < 3 || !PlayerManager.UnlockedBlisstina) {
            while (!BDialogOverlay.Instance.gameObject.activeSelf) {
                yield return null;
            }

            while (BDialogOverlay.Instance.gameObject.activeSelf) {
                yield return null;
            }
        }

        yield return null;

        BattleManager.CurrentGameState = GameState.ObjectiveEvent;
        yield return new WaitForSeconds(0.5f);

        BGameplayInit.PersistScore();
        BScreenFade.FadeToScene("Gameplay", true);
    }

    /// <summary>
    /// Returns null when the girls are the same or the pair is not listed.
    /// </summary>
    private AudioClip getAudioClipForNarrative(PPG _currentGirl, PPG _foundGirl) {
        AudioClip result = null;

        if (_currentGirl == PPG.Blossom && _foundGirl == PPG.Bubbles) {
            result = blossomToBubblesVO;
        } else if (_currentGirl == PPG.Blossom && _foundGirl == PPG.Buttercup) {
            result = blossomToButtercupVO;
        } else if (_currentGirl == PPG.Bubbles && _foundGirl == PPG.Blossom) {
            result = bubblesToBlossomVO;
        } else if (_currentGirl == PPG.Bubbles && _foundGirl == PPG.Buttercup) {
            result = bubblesToButtercupVO;
        } else if (_currentGirl == PPG.Buttercup && _foundGirl == PPG.Blossom) {
            result = buttercupToBlossomVO;
        } else if (_currentGirl == PPG.Buttercup && _foundGirl == PPG.Bubbles) {
            result = buttecupToBubblesVO;
        }

        return result;
    }
    
    /// <summary>
    /// Returns true when the room was taken by an event. A narrative objective unlocks the next
    /// girl at once and returns to Navigation when her dialogue ends, also recording Tropical or
    /// Volcano survival. With no girl left, it runs the Bliss scene instead. A gift objective gives
    /// a win-a-prize gift. Otherwise it returns whether the room swaps environment.
    /// </summary>
    private Boolean processAnyObjective(RoomNode _aboutToEnter, Boolean _narrativeObjective, Boolean _giftObjective, Boolean _willSwapEnvironment) {
        if (_narrativeObjective) {
            PlayerManager.Objectives.UpdateNextNarrativeObject();
            PPG nextGirl = PlayerManager.GetNextGirlForUnlocked();
            if (nextGirl != PPG.None) {
                spawnNarrativeGiftPickup(nextGirl, _aboutToEnter);
                NarrativeDialogueTree.DoDialogBetweenCurrentAnd(nextGirl, getAudioClipForNarrative(PlayerManager.GetActiveGirl(), nextGirl), () => {
                    BattleManager.CurrentGameState = GameState.Navigation;
                    if (EnvironmentManager.CurrentEnvironment == EnvironmentManager.EnvironmentType.Tropical) {
                        BGameCenterManager.SurvivedTropical = true;
                        SaveLoadManager.Save();
                        BGameCenterManager.ReportProgress(GameCenterConstants.ACH_SURVIVED_TROPICAL, 1);
                    } else if (EnvironmentManager.CurrentEnvironment == EnvironmentManager.EnvironmentType.Volcano) {
                        BGameCenterManager.SurvivedVolcano = true;
                        SaveLoadManager.Save();
                        BGameCenterManager.ReportProgress(GameCenterConstants.ACH_SURVIVED_VOLCANO, 1);
                    }
                    SaveLoadManager.Save();
                });
                PlayerManager.UnlockGirl(nextGirl);
                BattleManager.CurrentGameState = GameState.ObjectiveEvent;
                return true;
            }
            if (!PlayerManager.UnlockedBlisstina) {
                BattleManager.CurrentGameState = GameState.ObjectiveEvent;
                GameObject go = spawnNarrativeGiftPickup(nextGirl, _aboutToEnter);
                go.transform.position += Vector3.up * 150;
                NarrativeDialogueTree.DoDialogWithBliss(allGirlsToBlissVO, () => {
                    PlayerManager.UnlockedBlisstina = true;
                    BattleManager.CurrentGameState = GameState.Navigation;
                    BGameCenterManager.SurvivedMonster = true;
                    SaveLoadManager.Save();
                    BGameCenterManager.ReportProgress(GameCenterConstants.ACH_SURVIVED_MONSTER, 1);
                });
                return true;
            }
        }
        if (_giftObjective) {
            BattleManager.CurrentGameState = GameState.ObjectiveEvent;
            PlayerManager.Objectives.UpdateNextGiftObjective();
            BGiftPickup giftActual = spawnGiftPickup(_aboutToEnter);
            giftActual.OnCollectAction = () => {
                BGiftOverlay giftFromPickup = BGiftOverlay.SpawnGift(GiftSpawner.GetItemForWinAPrizeGift());
                giftFromPickup.OnClose = () => {
                    BattleManager.CurrentGameState = GameState.Navigation;
                };
                SaveLoadManager.Save();
            };
            return true;
        }
        return _willSwapEnvironment;
    }
    
    /// <summary>
    /// While the giftbot sponsorship is active the countdown ticks in each room that reaches here.
    /// At 0 it stays 0 until an allowed room spawns the bot, which restarts it at 50.
    /// </summary>
    private void spawnSponsorshipBotIfApplicable(RoomNode _aboutToEnter, Boolean _canSpawnGiftBot) {
        if (BSponsorshipManager.CheckIfActive("giftbot")) {
            if (BSponsorshipManager.RoomsTilCanSeeSponsorshipBot > 0) {
                BSponsorshipManager.RoomsTilCanSeeSponsorshipBot--;
            }
            if (_canSpawnGiftBot && BSponsorshipManager.RoomsTilCanSeeSponsorshipBot == 0) {
                GameObject pb = Instantiate(giftPickupPrefabs.SponsorshipPrefab);
                pb.transform.position = _aboutToEnter.Handle.position;
                BBotPickup bot = pb.GetComponent<BBotPickup>();
                bot.StartMovingAround(_aboutToEnter.Handle.position);
                BSponsorshipManager.RoomsTilCanSeeSponsorshipBot = 50;
            }
        }
    }
    
    /// <summary>
    /// A counter of N gives N rooms without enemies, then enemies: with 2 it goes 2→1, 1→0, then
    /// spawns at 0 and resets. The tutorial resets to 1, so enemies come every other room.
    /// ShouldForceEnemy makes every room spawn.
    /// </summary>
    private Boolean spawnEnemiesIfApplicable(RoomNode _aboutToEnter) {
        if (BDebugOverlay.ShouldForceEnemy) {
            roomsTillNextEnemySpawn = 0;
        }

        if (roomsTillNextEnemySpawn == 0) {
            if (BTutorialManager.InTutorial) {
                roomsTillNextEnemySpawn = 1;
            } else {
                roomsTillNextEnemySpawn = DesignValues.WorldGenerator.GetRoomsForNextEnemy();
            }

            addEnemiesToRoom(_aboutToEnter);

            return true;
        } else if (roomsTillNextEnemySpawn > 0) {
            roomsTillNextEnemySpawn--;
        }
        return false;
    }
    /// <summary>
    /// Both countdowns tick even in enemy rooms. Stations appear only when the internet check
    /// reports a connection and the room has no enemies, so a countdown can sit at 0 across several
    /// rooms.
    /// </summary>
    private void spawnStationsIfApplicable(RoomNode _aboutToEnter, Boolean justSpawnedEnemies) {
        if (BDebugOverlay.ShouldForceStation) {
            roomsTillEarnStation = 0;
        } else if (roomsTillEarnStation > 0) {
            roomsTillEarnStation--;
        }
        
        if (BDebugOverlay.ShouldForceStation) {
            roomsTillHealStation = 0;
        } else if (roomsTillHealStation > 0 && !seenHealStationThisRun) {
            roomsTillHealStation--;
        }


        StartCoroutine(BInternetConnection.IsInternetAvailable((bool hasInternet) => {
            if (hasInternet && !justSpawnedEnemies && roomsTillEarnStation == 0) {
                ResetRoomsTillEarn();

                // The earn station goes one fifth of native width right of the handle, and the
                // heal station the same distance left.
                GameObject earnStation = Instantiate(curEnvData.earnStation);
                earnStation.transform.position = _aboutToEnter.Handle.position + Vector3.right * tkCam.nativeResolutionWidth / 5f;
            }

            if (hasInternet && !justSpawnedEnemies && roomsTillHealStation == 0) {
                ResetRoomsTillHeal();

                GameObject healStation = Instantiate(curEnvData.healStation);
                healStation.transform.position = _aboutToEnter.Handle.position + Vector3.left * tkCam.nativeResolutionWidth / 5f;

                seenHealStationThisRun = true;
            }
        }));
    }
    /// <summary>
    /// Enemy rooms get nothing. Special rooms have a 5% chance of a heart shard instead of gold,
    /// and regular rooms always get gold.
    /// </summary>
    private void spawnCollectibleIfApplicable(RoomNode _aboutToEnter, Boolean justSpawnedEnemies) {
        float check = UnityEngine.Random.value;
        RandomRangedValue goldToSpawn = _aboutToEnter.IsSpecialRoom ? DesignValues.WorldGenerator.GoldCountSpecial : DesignValues.WorldGenerator.GoldCountRegular;

        if (!justSpawnedEnemies) {
            if (_aboutToEnter.IsSpecialRoom && check <= 0.05f) {
                spawnHeartShardInRoom(_aboutToEnter);
            } else {
                spawnGoldInRoom(_aboutToEnter, goldToSpawn.intValue);
            }
        }
    }
}
