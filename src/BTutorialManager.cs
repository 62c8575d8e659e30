/*
 * Runs the first-run tutorial and a set of later one-time lessons. One long coroutine walks
 * through swipe navigation, attacking, stamina, blocking and perfect blocking. Separate coroutines
 * teach character swap, stun, charge attack and counterattack once each. Static flags record which
 * lessons were shown and are saved through SaveLoadManager. The Force*, PauseStaminaFill and
 * perfect-block properties are set here for other code to read, while BlockInputIsDown and
 * InputPressed are set from outside and polled after being cleared. Lessons freeze play with
 * Time.timeScale 0 and rely on realtime waits and SetUpdate(true) tweens so prompts still animate.
 */
using TMPro;
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class BTutorialManager : MonoBehaviour {
    /// <summary>
    /// When true at Start, the full tutorial runs; goThroughTutorial clears and saves it at the
    /// end.
    /// </summary>
    public static bool InTutorial = true;
    public static bool ShownCharacterSwap = false;
    public static bool ShownStun = false;
    public static int BattlesSinceStarted = 0;
    public static bool ShownPerfectBlock = false;
    public static bool ShownChargeAttackTutorial = false;
    public static int RoomsTillFirstHeartShard = 2;
    public static bool ShownCounterAttackTutorial = false;

    /// <summary>
    /// Counts room entries left during which the swipe hand is shown; onEnteredNewRoom lowers it
    /// while it is above zero.
    /// </summary>
    private int roomsForHand = 2;
    public int RoomsForHand { get { return roomsForHand; } }
    public bool ShouldShowSwipeHand { get { return InTutorial && roomsForHand > 0; } }
    private void decrementRooms() { --roomsForHand; }

    /// <summary>
    /// Counts successful attacks in the first battle, starting at 5; the attack lesson ends when it
    /// reaches zero.
    /// </summary>
    private int freeAttacks = 5;
    private bool shouldGivePlayerFreeAttacks { get { return freeAttacks > 0; } }
    private void decrementFreeAttacks() { --freeAttacks; }

    /// <summary>
    /// Realtime seconds a prompt stays frozen before input is cleared and awaited, so a tap made as
    /// the prompt appears cannot dismiss it.
    /// </summary>
    const float preventSkipBufferTime = 1.0f;
    /// <summary>
    /// Duration of text fades, also reused as a short delay before gestures and checks.
    /// </summary>
    const float fadeTextTime = 0.2f; 

    [SerializeField]
    tk2dSprite swipeHand;

    [SerializeField]
    SpriteRenderer pressHand;

    [SerializeField]
    SpriteRenderer pointHand;

    [SerializeField]
    TextMeshProUGUI tutorialText;

    [SerializeField]
    Image tutorialTextBacking;

    [SerializeField]
    Image attackGlow;

    [SerializeField]
    Image blockGlow;

    [SerializeField]
    AudioClip blossomUghVO;

    [SerializeField]
    AudioClip bubblesUghVO;

    [SerializeField]
    AudioClip buttercupUghVO;

    private bool playerCompletedFirstAttack = false;

    public static bool AllowedToPause { get; private set; }
    /// <summary>
    /// Set from outside; coroutines reset it to false and then poll for it to become true.
    /// </summary>
    public bool BlockInputIsDown { get; set; }
    public bool ForceDisableBlock { get; private set; }
    public bool ForceDisableAttack { get; private set; }
    public bool ForceKeepBlockButtonHeldDown { get; private set; }
    public bool PauseStaminaFill { get; private set; }
    public bool InputPressed { get; set; }
    public bool AllowPerfectBlockInTutorial { get; private set; }
    public bool InBlockTutorial { get; private set; }

    Coroutine bringSwipeInRoutine = null;
    Sequence gestureMotionTween = null;

    /// <summary>
    /// Records that Start subscribed to the static swipe and room delegates, so OnDestroy removes
    /// only subscriptions it made.
    /// </summary>
    bool unregister = false;
    /// <summary>
    /// Keeps the input handlers idle until the opening dialogue has finished.
    /// </summary>
    bool useTouchCallbacks = false;

    /// <summary>
    /// Holds one live alpha tween per sprite, so a new fade replaces the old one instead of running
    /// against it.
    /// </summary>
    Dictionary<SpriteRenderer, Tweener> fadeTweenMapping = new Dictionary<SpriteRenderer, Tweener>();

    public static bool DoPerfectBlockTutorial
    {
        // True once BattlesSinceStarted reaches 1, as long as the perfect-block lesson has not
        // been shown.
        get { return BTutorialManager.BattlesSinceStarted >= 1 && !BTutorialManager.ShownPerfectBlock; }
    }

    public static BTutorialManager Instance { get; private set; }

    public static void PaueForCounterAttack()
    {
        // Runs on Instance, so it needs a live manager, and the coroutine stops if that object is
        // destroyed.
        Instance.StartCoroutine(Instance.doCounterAttackTutorial());
    }

    private void Awake()
    {
        // AllowedToPause defaults to true here; Start turns it off if the tutorial runs.
        Instance = this;

        AllowedToPause = true;
    }

    void Start ()
    {
        // Fades the swipe hand and both gesture sprites to transparent.
        System.Action hideSwipeHand = () =>
        {
            swipeHand.DOFade(0.0f, 0.25f);
            fadeGestureOut(pressHand);
            fadeGestureOut(pointHand);
        };

        if (InTutorial)
        {
            AllowedToPause = false;
            this.unregister = true;
            BSwipeManager.HandleSwipeStarted += onSwipeStart;
            BSwipeManager.HandleSwipeEnded += onSwipeEnd;
            BWorldMapDragger.HandleEnteredNewRoom += onEnteredNewRoom;

            hideSwipeHand();

            StartCoroutine(goThroughTutorial());
        }
        else
        {
            AllowedToPause = true;

            // Outside the tutorial the swipe and press hands and attack glow are never used; the
            // point hand and text stay while swap, stun, charge or counter lessons remain.
            Destroy(swipeHand.gameObject);
            Destroy(pressHand.gameObject);
            Destroy(attackGlow.gameObject);

            if (!BTutorialManager.ShownCharacterSwap && EnvironmentManager.CurrentEnvironment == EnvironmentManager.EnvironmentType.Volcano)
                StartCoroutine(doCharacterSwapTutorial());
            else if (BTutorialManager.ShownCharacterSwap && BTutorialManager.ShownStun && BTutorialManager.ShownChargeAttackTutorial && BTutorialManager.ShownCounterAttackTutorial)
            {
                Destroy(pointHand.gameObject);
                Destroy(tutorialText.gameObject);
                Destroy(tutorialTextBacking.gameObject);
            }
            else
                hideSwipeHand();
        }
	}
	
    /// <summary>
    /// Removes the static subscriptions so the delegates keep no reference to a destroyed manager.
    /// </summary>
    void OnDestroy()
    {
        if (this.unregister)
        {
            BSwipeManager.HandleSwipeStarted -= onSwipeStart;
            BSwipeManager.HandleSwipeEnded -= onSwipeEnd;
            BWorldMapDragger.HandleEnteredNewRoom -= onEnteredNewRoom;
        }
        Instance = null;
    }

	void Update ()
    {
		// Each lesson's flag is set before its coroutine starts, so a condition that stays true
		// does not start it again on later frames.
		if(BattleManager.InBattle && BattleManager.PlayerPartyLead != null)
        {
            if(!BTutorialManager.ShownStun && BattleManager.PlayerPartyLead.IsStunned)
            {
                BTutorialManager.ShownStun = true;
                StartCoroutine(doStunTutorial());
            }
            if(!BTutorialManager.ShownChargeAttackTutorial && PlayerManager.Instance.GetAcquiredStatForGirl(PlayerManager.GetActiveGirl())[AbiltyType.ChargeAttack])
            {
                BTutorialManager.ShownChargeAttackTutorial = true;
                StartCoroutine(doChargeAttackTutorial());
            }
        }
	}

    #region Input Detection
    /// <summary>
    /// A new swipe hides the hand at once.
    /// </summary>
    void onSwipeStart(Vector2 _start)
    {
        if (!useTouchCallbacks)
            return;

        this.stopSwipeGesture();
    }

    /// <summary>
    /// When a swipe ends, the hand comes back after fadeTextTime. Stopping the earlier delayed
    /// routine leaves only one start pending.
    /// </summary>
    void onSwipeEnd(Vector2 _end)
    {
        if (!useTouchCallbacks)
            return;

        if (this.ShouldShowSwipeHand)
        {
            if (this.bringSwipeInRoutine != null)
                StopCoroutine(bringSwipeInRoutine);
            this.bringSwipeInRoutine = StartCoroutine(waitForGestureIn());
        }
    }

    /// <summary>
    /// Counts room entries. With the initial 2, the first entry drops it to 1 and restarts the hand
    /// at the new room. The second drops it to 0, which makes ShouldShowSwipeHand false and lets
    /// goThroughTutorial move on.
    /// </summary>
    void onEnteredNewRoom(RoomNode _current, bool _firstTime)
    {
        if (!useTouchCallbacks)
            return;

        if (this.roomsForHand > 0)
            this.decrementRooms();

        if (this.bringSwipeInRoutine != null)
            StopCoroutine(bringSwipeInRoutine);

        if (this.ShouldShowSwipeHand)
        {
            this.stopSwipeGesture();
            this.startSwipeGesture();
        }
    }
    #endregion

    #region Coroutines
    /// <summary>
    /// Leaves attack and block disabled and restores the time scale; callers re-freeze and undo the
    /// disables themselves.
    /// </summary>
    IEnumerator waitForPlayerToRead()
    {
        Time.timeScale = 0.0f;
        this.ForceDisableAttack = this.ForceDisableBlock = true;
        yield return new WaitForSecondsRealtime(preventSkipBufferTime);
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Shows a stamina prompt with the point hand and waits for a tap. The optional action runs
    /// after the scaled delay and before the text appears; the stun lesson uses this to empty the
    /// bar first.
    /// </summary>
    IEnumerator pointToStamina(string _text, float _feelzDelay = 0.02f, System.Action _postDelayAction = null)
    {
        this.ForceDisableAttack = this.ForceDisableBlock = true;
        this.PauseStaminaFill = true;

        yield return new WaitForSeconds(_feelzDelay);

        if (_postDelayAction != null)
            _postDelayAction();

        setTutorialTextAndFadeIn(_text);
        fadeGestureInAtLocation(pointHand, BPlayerInput.Instance.StaminaBarPosition());
        startPointOnImage(pointHand);

        yield return StartCoroutine(waitForPlayerToRead());

        // Frozen again after the read buffer. InputPressed is cleared so only a tap made after
        // this point ends the prompt.
        Time.timeScale = 0.0f;
        this.InputPressed = false;
        while (!this.InputPressed)
            yield return null;

        stopPointOnImage(pointHand);
        fadeGestureOut(pointHand);
        fadeOutTutorialText();

        Time.timeScale = 1.0f;
        this.PauseStaminaFill = false;
        // Both attack and block are enabled again here, so callers that need either kept off must
        // set it again afterwards.
        this.ForceDisableAttack = this.ForceDisableBlock = false;
    }

    /// <summary>
    /// The main tutorial. Each wait loop holds the flow until a game state or player action is
    /// reached, and the steps depend on the order below.
    /// </summary>
    IEnumerator goThroughTutorial()
    {
        // The buttons are enabled but force-disabled, and swipes stay off until the opening
        // dialogue has been read.
        BPlayerInput.Instance.EnableBlockButton();
        BPlayerInput.Instance.EnableAttackButton();
        BSwipeManager.Instance.enabled = false;
        BPlayerInput.Instance.SwitchToBattleUI(false);
        BPlayerInput.Instance.SwitchToSuperUI();
        this.ForceDisableAttack = this.ForceDisableBlock = true;

        // Waits until a room and an active girl exist, which the dialogue and hand position depend
        // on.
        while (BWorldMapDragger.Instance.CurrentRoom== null || PlayerManager.GetActiveGirl() == PPG.None)
            yield return null;

        yield return new WaitForSeconds(2.0f);

        DialogueBuilder builder = new DialogueBuilder();
        builder.AddAsCurrentGirl("Ugh... my head hurts...").Add("Where am I? That crazy monkey crashed me in the middle of a jungle!")
            .Add("I guess I'd better get going and look for the others.");
        // The opening voice line matches the active girl; with any other value none is set.
        if (PlayerManager.GetActiveGirl() == PPG.Blossom)
            builder.dialogueStartVO = this.blossomUghVO;
        else if (PlayerManager.GetActiveGirl() == PPG.Bubbles)
            builder.dialogueStartVO = this.bubblesUghVO;
        else if (PlayerManager.GetActiveGirl() == PPG.Buttercup)
            builder.dialogueStartVO = this.buttercupUghVO;
        builder.Go();

        // Waits for the overlay to appear and then to close, so the flow resumes only after the
        // dialogue is dismissed.
        while (!BDialogOverlay.Instance.gameObject.activeInHierarchy)
            yield return null;
        while (BDialogOverlay.Instance.gameObject.activeInHierarchy)
            yield return null;

        yield return new WaitForSeconds(1.0f);

        startSwipeGesture();
        BSwipeManager.Instance.enabled = true;
        this.useTouchCallbacks = true;

        // Waits until the room count reaches zero, then until the battle reaches PreBattle.
        while (this.ShouldShowSwipeHand)
            yield return null;
        while (BattleManager.CurrentGameState != GameState.PreBattle)
            yield return null;

        BTutorialManager.AllowedToPause = true;

        BPlayerInput.Instance.SwitchFromSuperUI();
        // Enemy AI is paused, so the enemy attacks only when this coroutine calls OnAttackPressed.
        var enemyAI = BattleManager.EnemyPartyLead.GetComponent<BTutorialAI>();
        enemyAI.PauseAI = true;
        while (!BattleManager.InBattle)
            yield return null;

        yield return new WaitForSeconds(0.5f);

        this.ForceDisableAttack = false;

        this.playerCompletedFirstAttack = false;
        BattleManager.PlayerPartyLead.HandleSuccessfulAttack += onPlayerCompletedAttack;

        setTutorialTextAndFadeIn("It's battle time! Tap on the right side of the screen to attack the enemy. Keep tapping!");
        startBlinkOnImage(attackGlow);

        // onPlayerCompletedAttack sets the flag when freeAttacks reaches 3, so this waits for two
        // successful attacks.
        while (!this.playerCompletedFirstAttack)
            yield return null;

        stopBlinkOnImage(attackGlow);

        yield return StartCoroutine(pointToStamina("Each attack costs stamina. Keep an eye on it!"));

        // pointToStamina re-enabled blocking, so it is turned off again.
        this.ForceDisableBlock = true;
        fadeOutTutorialText();

        // Waits until five successful attacks in total have lowered freeAttacks to zero.
        while (this.shouldGivePlayerFreeAttacks)
            yield return null;

        this.ForceDisableAttack = true;

        BattleManager.PlayerPartyLead.HandleSuccessfulAttack -= onPlayerCompletedAttack;

        // Replays a forced enemy attack until the player takes no damage. Play freezes until block
        // is pressed. The timer then starts at 0.5 and runs past 1.0, about half a second of
        // scaled time for the hit to land. If health is still below max, the lost amount is passed
        // to UpdateHealthAndUpdateUI and the attack repeats.
        while (true)
        {
            this.InBlockTutorial = true;

            yield return new WaitForSeconds(1.5f);

            BattleManager.EnemyPartyLead.OnAttackPressed();

            yield return new WaitForSeconds(0.5f);

            this.ForceDisableBlock = false;
            startBlinkOnImage(blockGlow);
            setTutorialTextAndFadeIn("This enemy is about to attack! Tap and hold the left side of the screen to block.");

            Time.timeScale = 0.0f;
            yield return new WaitForSecondsRealtime(preventSkipBufferTime);

            this.BlockInputIsDown = false;
            while (!this.BlockInputIsDown)
                yield return null;

            Time.timeScale = 1.0f;

            float time = 0.5f;
            while (time <= 1.0f)
            {
                yield return null;
                time += Time.deltaTime;
            }

            stopBlinkOnImage(blockGlow);
            fadeOutTutorialText();

            float dmg = BattleManager.PlayerPartyLead.MaxHealth - BattleManager.PlayerPartyLead.Health;
            if (dmg <= 0.0f)
                break;

            yield return new WaitForSecondsRealtime(1.7f);
            BattleManager.PlayerPartyLead.UpdateHealthAndUpdateUI(dmg);
        }

        // Holds the block down and freezes play for a fixed 3.5 realtime seconds; this prompt
        // needs no tap.
        this.ForceKeepBlockButtonHeldDown = true;
        Time.timeScale = 0.0f;

        setTutorialTextAndFadeIn("Blocking incoming damage also costs stamina. Be careful not to run out!");
        fadeGestureInAtLocation(pointHand, BPlayerInput.Instance.StaminaBarPosition());
        startPointOnImage(pointHand);

        yield return new WaitForSecondsRealtime(3.5f);

        stopPointOnImage(pointHand);
        fadeGestureOut(pointHand);
        fadeOutTutorialText();

        Time.timeScale = 1.0f;
        this.PauseStaminaFill = false;
        this.ForceKeepBlockButtonHeldDown = false;
        this.InBlockTutorial = false;
        this.ForceDisableBlock = true;

        yield return StartCoroutine(doPerfectBlockTutorial());

        Time.timeScale = 1.0f;
        enemyAI.PauseAI = false;

        yield return new WaitForSeconds(0.5f);

        this.ForceDisableAttack = this.ForceDisableBlock = false;
        // Saved with InTutorial false, so on later loads Start takes the non-tutorial branch.
        BTutorialManager.InTutorial = false;
        SaveLoadManager.Save();

        // Swipes stay off until navigation resumes, then the hand is shown for one more room.
        BSwipeManager.Instance.enabled = false;
        while (BattleManager.CurrentGameState != GameState.Navigation)
            yield return null;

        yield return new WaitForSeconds(0.1f);

        BSwipeManager.Instance.enabled = true;
        startSwipeGesture();
        // ShouldShowSwipeHand is now false because InTutorial was cleared, so onSwipeEnd no longer
        // restarts the hand. onEnteredNewRoom still counts this last room down to zero.
        this.roomsForHand = 1;
        while (this.roomsForHand > 0)
            yield return null;
    }

    IEnumerator pointToCharacterSelect()
    {
        this.ForceDisableAttack = true;

        yield return new WaitForSeconds(1.5f);

        Time.timeScale = 0.0f;

        this.setTutorialTextAndFadeIn("Now you can switch party members by tapping on the portrait. Try it out!");
        fadeGestureInAtLocation(pointHand, BPlayerInput.Instance.CharacterSwapPosition());
        startPointOnImage(pointHand, true);

        // Play stays frozen until a BGirlSelectOverlay exists in the scene, which is checked every
        // frame.
        while (GameObject.FindObjectOfType<BGirlSelectOverlay>() == null)
            yield return null;

        stopPointOnImage(pointHand);
        fadeGestureOut(pointHand);
        fadeOutTutorialText();

        Time.timeScale = 1.0f;
        this.ForceDisableAttack = false;
    }

    IEnumerator doCharacterSwapTutorial()
    {
        // Resets the point hand's rotation before it points at the portrait.
        pointHand.transform.rotation = Quaternion.identity;

        yield return StartCoroutine(pointToCharacterSelect());

        // Marked shown only after the player has opened the overlay.
        BTutorialManager.ShownCharacterSwap = true;
        SaveLoadManager.Save();
    }

    IEnumerator doStunTutorial()
    {
        yield return new WaitForSeconds(0.15f);

        // Makes the stamina bar read empty while the prompt points at it.
        System.Action zeroStamina = () =>
        {
            BattleManager.PlayerPartyLead.FakeZeroOutStamina();
        };
        yield return StartCoroutine(pointToStamina("Oh no! You ran out of stamina! When this happens, you'll be stunned and unable to act until your stamina bar refills.", 0.0f, zeroStamina));

        SaveLoadManager.Save();
    }

    /// <summary>
    /// Pauses the friendly monster and the enemy AI, then loops until an attack is actually
    /// charging. If the player attacked without charging, attack is disabled, float.MaxValue is
    /// passed to the enemy's UpdateHealthAndUpdateUI after one second, and the prompt restarts.
    /// </summary>
    IEnumerator doChargeAttackTutorial()
    {
        BEnemyAgent enemy = BattleManager.EnemyPartyLead;
        BPlayerAgent player = BattleManager.PlayerPartyLead;

        BBaseFriendlyMonster fmScript = null;
        if (BPlayerAgent.FmInstance != null)
            fmScript = BPlayerAgent.FmInstance.GetComponent<BBaseFriendlyMonster>();
        if(fmScript != null)
            fmScript.SetPaused(true);

        this.ForceDisableBlock = true;

        enemy.SetAIPause(true);

    lbl_TeachChargeAttack:
        this.ForceDisableAttack = false;

        setTutorialTextAndFadeIn("You unlocked Charge Attack. Tap and hold down an attack to begin charging.");
        while (!player.IsAttacking)
            yield return null;

        yield return new WaitForSeconds(fadeTextTime);
        // Checked fadeTextTime after the attack starts, so a quick tap is told apart from a held
        // charge.
        if(!player.IsCurrentlyCharging)
        {
            this.ForceDisableAttack = true;
            fadeOutTutorialText();
            yield return new WaitForSeconds(1.0f);
            enemy.UpdateHealthAndUpdateUI(float.MaxValue);
            yield return new WaitForSeconds(1.0f);
            goto lbl_TeachChargeAttack;
        }

        yield return new WaitForSeconds(0.1f);

        // Freezes for 2 realtime seconds to show the release text, then waits for the charged
        // attack to end.
        Time.timeScale = 0.0f;
        setTutorialTextAndFadeIn("Once the character starts blinking, release to hit the enemy for mega damage! If you release too soon, you'll still deal damage, just not as much.");
        yield return new WaitForSecondsRealtime(2.0f);
        Time.timeScale = 1.0f;

        while (player.IsAttacking)
            yield return null;

        this.ForceDisableBlock = false;
        fadeOutTutorialText();

        enemy.SetAIPause(false);
        if (fmScript != null)
            fmScript.SetPaused(false);

        SaveLoadManager.Save();
    }

    IEnumerator doCounterAttackTutorial()
    {
        BBaseFriendlyMonster fmScript = null;
        if (BPlayerAgent.FmInstance != null)
            fmScript = BPlayerAgent.FmInstance.GetComponent<BBaseFriendlyMonster>();
        if (fmScript != null)
            fmScript.SetPaused(true);

        // The flag is set before anything is shown, so the lesson is not repeated even if it is
        // cut short.
        ShownCounterAttackTutorial = true;
        yield return null;
        setTutorialTextAndFadeIn("Time to counterattack! Attack immediately after a Perfect Block to deal critical damage.");
        Time.timeScale = 0.0f;
        yield return new WaitForSecondsRealtime(preventSkipBufferTime);
        this.InputPressed = false;
        while (!this.InputPressed)
            yield return null;

        fadeOutTutorialText();
        Time.timeScale = 1.0f;
        SaveLoadManager.Save();

        if (fmScript != null)
            fmScript.SetPaused(false);
    }

    /// <summary>
    /// Releases any held block and stages one enemy attack. Block and perfect block are enabled
    /// 0.92 scaled seconds after the attack starts.
    /// </summary>
    IEnumerator doPerfectBlockTutorial()
    {
        BPlayerInput.Instance.OnBlockReleased();
        this.ForceDisableAttack = this.ForceDisableBlock = true;

        yield return new WaitForSeconds(1.5f);

        BattleManager.EnemyPartyLead.OnAttackPressed();

        float delayBeforeFadeIn = 0.92f;
        yield return new WaitForSeconds(delayBeforeFadeIn);
        
        this.ForceDisableBlock = false;
        this.AllowPerfectBlockInTutorial = true;

        setTutorialTextAndFadeIn("Tap the left side of the screen just as an enemy attacks to perform a Perfect Block, cancelling all health and stamina damage.");
        startBlinkOnImage(blockGlow);

        this.ForceKeepBlockButtonHeldDown = true;

        // Time runs only while block input is down, because Time.deltaTime is zero when timeScale
        // is 0. From 0.92 the timer passes 1.0 after about 0.08 seconds of held input, so the
        // attack plays out only as the player blocks.
        float time = delayBeforeFadeIn;
        while (time <= 1.0f)
        {
            Time.timeScale = BlockInputIsDown ? 1.0f : 0.0f;

            yield return null;
            time += Time.deltaTime;
        }

        this.ForceKeepBlockButtonHeldDown = false;
        stopBlinkOnImage(blockGlow);
        fadeOutTutorialText();
    }
    #endregion

    #region Gesture Control
    IEnumerator waitForGestureIn()
    {
        yield return new WaitForSeconds(fadeTextTime);
        this.startSwipeGesture();
    }

    /// <summary>
    /// Builds a looping demo: the hand fades in, shrinks as a press, slides left a quarter of the
    /// screen width, grows back and fades out, then repeats until stopSwipeGesture kills it.
    /// </summary>
    void startSwipeGesture()
    {
        // The hand starts 20% of screen width right of the room handle.
        Vector3 vStartPos = BWorldMapDragger.Instance.CurrentRoom.Handle.position + new Vector3(0.2f * Screen.width, -swipeHand.GetBounds().size.y / 2.0f, 0.0f);
        // z is zeroed so the sprite sits on the 2D plane whatever the handle's depth.
        vStartPos.z = 0.0f;
        swipeHand.transform.position = vStartPos;

        this.gestureMotionTween = DOTween.Sequence();
        this.gestureMotionTween.Append(swipeHand.transform.DOScale(Vector3.one, 0.0f));
        this.gestureMotionTween.Append(swipeHand.DOFade(1.0f, 0.25f));
        this.gestureMotionTween.Append(swipeHand.transform.DOScale(Vector3.one * 0.9f, 0.3f).SetDelay(0.25f));
        // With Screen.width 1080 the hand slides 270 units left over 0.75 seconds.
        this.gestureMotionTween.Append(swipeHand.transform.DOMoveX(vStartPos.x - Screen.width * 0.25f, 0.75f).SetDelay(fadeTextTime).SetEase(Ease.InOutQuad));
        this.gestureMotionTween.Append(swipeHand.transform.DOScale(Vector3.one, 0.3f));
        this.gestureMotionTween.Append(swipeHand.DOFade(0.0f, 0.5f));

        this.gestureMotionTween.SetLoops(-1);
    }

    /// <summary>
    /// The fade-out is its own tween, so it still plays after the looping sequence is killed.
    /// </summary>
    void stopSwipeGesture()
    {
        swipeHand.DOFade(0.0f, 0.25f);
        if (this.gestureMotionTween != null)
        {
            this.gestureMotionTween.Kill();
            this.gestureMotionTween = null;
        }
    }

    void startBlinkOnImage(Graphic _image)
    {
        // A fade that is completed at once snaps alpha to 0. The loop then pulses between 0 and
        // 0.5 on unscaled time, so it keeps blinking while play is frozen.
        _image.DOFade(0.0f, 1.0f).Kill(true);
        _image.DOFade(0.5f, 0.5f).SetEase(Ease.InOutQuad).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
    }

    void stopBlinkOnImage(Graphic _image)
    {
        // Completes and removes the blink tweens, then snaps alpha back to 0.
        _image.DOKill(true);
        _image.DOFade(0.0f, 1.0f).Kill(true);
    }

    /// <summary>
    /// Moves the sprite back and forth by half its size along x, or y when _doY is set, relative to
    /// where it is, on unscaled time.
    /// </summary>
    void startPointOnImage(SpriteRenderer _image, bool _doY = false)
    {
        Bounds bounds = _image.bounds;
        Tweener tween = null;
        if (_doY)
            tween = _image.transform.DOMoveY(bounds.extents.y, 0.5f);
        else
            tween = _image.transform.DOMoveX(bounds.extents.x, 0.5f);
        tween.SetRelative(true).SetEase(Ease.InOutQuad).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
    }

    void stopPointOnImage(SpriteRenderer _image)
    {
        // Kills every tween on the transform, including the looping point motion.
        _image.transform.DOKill(true);
    }

    void setTutorialTextAndFadeIn(string text)
    {
        this.tutorialText.text = text;
        // Text alpha is reset to 0 first, so each new message fades in from invisible while the
        // backing fades to partial opacity.
        this.tutorialText.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        tutorialText.DOFade(1.0f, fadeTextTime).SetEase(Ease.Linear).SetUpdate(true);
        tutorialTextBacking.DOFade(0.376f, fadeTextTime).SetEase(Ease.Linear).SetUpdate(true);
    }

    void fadeOutTutorialText()
    {
        tutorialText.DOFade(0.0f, fadeTextTime).SetEase(Ease.Linear).SetUpdate(true);
        tutorialTextBacking.DOFade(0.0f, fadeTextTime).SetEase(Ease.Linear).SetUpdate(true);
    }

    /// <summary>
    /// With freeAttacks starting at 5, the first attack leaves 4 and the second leaves 3, which
    /// sets playerCompletedFirstAttack.
    /// </summary>
    void onPlayerCompletedAttack()
    {
        decrementFreeAttacks();
        if (freeAttacks == 3)
            this.playerCompletedFirstAttack = true;
    }

    void fadeGestureInAtLocation(SpriteRenderer _gesture, Vector3 _position)
    {
        // The fade starts before the move, but the position changes at once on the same frame.
        tweenSpriteAlpha(_gesture, 1.0f);
        _gesture.transform.position = _position;
    }

    void fadeGestureOut(SpriteRenderer _gesture)
    {
        tweenSpriteAlpha(_gesture, 0.0f);
    }

    /// <summary>
    /// Replaces any running fade on the sprite with a new one on unscaled time.
    /// </summary>
    void tweenSpriteAlpha(SpriteRenderer _gesture, float target)
    {
        bool alreadyExists = false;
        if(this.fadeTweenMapping.ContainsKey(_gesture))
        {
            this.fadeTweenMapping[_gesture].Kill();
            alreadyExists = true;
        }
        // Duration scales with how far alpha must change: a full 0 to 1 fade takes 0.25 s, and 0.5
        // to 0 takes 0.125 s. A fade that was killed midway continues from its current alpha.
        float time = Mathf.Abs(target - _gesture.color.a) / 4.0f;
        Tweener tween = _gesture.DOFade(target, time).SetEase(Ease.Linear).SetUpdate(true);
        if (alreadyExists)
            this.fadeTweenMapping[_gesture] = tween;
        else
            this.fadeTweenMapping.Add(_gesture, tween);
    }
    #endregion
}
