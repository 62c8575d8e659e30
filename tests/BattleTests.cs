/*
 * Drives battles through simulated touches and clock steps. Each test starts the Gameplay scene
 * with the tutorial off and Blossom active, swipes into a fight and pauses the enemy's AI. It then
 * taps or holds one half of the screen and checks hits, stamina, stun, blocks and the damage
 * popups. Taps at x 1500 attack and touches at x 300 block. The enemy only attacks when a test
 * calls OnAttackPressed, so the test's Run steps set every timing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Both are read again on each use, so they follow whichever agents the battle manager holds at
    /// that moment.
    /// </summary>
    private static BPlayerAgent player => BattleManager.PlayerPartyLead;
    private static BEnemyAgent enemy => BattleManager.EnemyPartyLead;

    private static void startBattle()
    {
        // The setup action runs after the fresh save loads and before the scene loads, so these
        // flags and the unlocked girl are in place when the scene starts.
        World.Start("Gameplay", () =>
        {
            BTutorialManager.InTutorial = false;
            BTutorialManager.ShownStun = true;
            PlayerManager.UnlockGirl(PPG.Blossom);
            PlayerManager.SetActiveGirl(PPG.Blossom);
        });
        EngineHost.Run(0.5f);
        // Makes up to five leftward drags from the screen centre, each followed by a second of
        // play, and stops once a battle has begun.
        for (int i = 0; i < 5 && !BattleManager.InBattle; i++)
        {
            EngineHost.TouchDown(new Vector2(960f, 540f));
            EngineHost.TouchMove(new Vector2(460f, 540f));
            EngineHost.TouchUp();
            EngineHost.Run(1f);
        }
        // With the AI paused, the enemy attacks only when a test calls OnAttackPressed.
        enemy.SetAIPause(true);
    }

    /// <summary>
    /// Presses and lifts at once at _x, then plays _seconds so the hit or block has time to land.
    /// </summary>
    private static void tap(float _x, float _seconds = 0.7f)
    {
        EngineHost.TouchDown(new Vector2(_x, 540f));
        EngineHost.TouchUp();
        EngineHost.Run(_seconds);
    }

    /// <summary>
    /// Single throws unless exactly one object is named StaminaBar; the bar's x scale is the
    /// stamina shown.
    /// </summary>
    private static float staminaShown => EngineHost.SceneObjects.Single(_go => _go.name == "StaminaBar").transform.localScale.x;

    /// <summary>
    /// FindObjectsOfType skips inactive objects, so popups that have gone back to their pool are
    /// not listed.
    /// </summary>
    private static string[] popups => Object.FindObjectsOfType<BHealthChangePopup>().Select(_p => _p.GetComponent<TMPro.TextMeshProUGUI>().text).ToArray();

    [Fact]
    public void RightHalfTapsHitAndSpendStaminaUntilTheGirlIsStunnedTillItRefills()
    {
        startBattle();
        int hits = 0;
        player.HandleSuccessfulAttack += () => hits++;
        tap(1500f);
        Assert.Equal(1, hits);
        Assert.Equal(new[] { "-100" }, popups);
        // After one hit the bar reads 0.85, compared to three decimal places.
        Assert.Equal(0.85f, staminaShown, 3);
        for (int i = 0; i < 6; i++)
        {
            tap(1500f);
        }
        Assert.Equal(7, hits);
        Assert.True(player.IsStunned);
        // Taps while stunned add no hit. The stun still holds 2.7 s after this tap and is over by
        // 4.7 s, when a tap hits again.
        tap(1500f);
        EngineHost.Run(2f);
        Assert.Equal(7, hits);
        Assert.True(player.IsStunned);
        EngineHost.Run(2f);
        Assert.False(player.IsStunned);
        tap(1500f);
        Assert.Equal(8, hits);
    }

    [Fact]
    public void AHitOnABlockCostsNoHealthAndAnUnblockedOneShowsItsCost()
    {
        startBattle();
        // Holding the left half through the enemy's attack blocks it: health stays full, yet the
        // block still spends stamina and shows no popup.
        EngineHost.TouchDown(new Vector2(300f, 540f));
        enemy.OnAttackPressed();
        EngineHost.Run(1.2f);
        Assert.Equal(player.MaxHealth, player.Health);
        Assert.True(staminaShown < 1f);
        Assert.Empty(popups);
        EngineHost.TouchUp();
        enemy.OnAttackPressed();
        EngineHost.Run(1.2f);
        float change = player.Health - player.MaxHealth;
        Assert.True(change < 0f);
        // The popup text is ten times the health change, cast to int so it truncates toward zero:
        // a change of -10.5 reads "-105".
        Assert.Equal(new[] { ((int)(10f * change)).ToString() }, popups);
    }

    [Fact]
    public void ATapPastTheEarlyTimingChainsTheNextStepAndABlockCountsAgainLateInAnAttack()
    {
        startBattle();
        // A second tap only 0.2 s after the first doesn't chain, so a full second later a single
        // "-100" popup shows.
        tap(1500f, 0.2f);
        tap(1500f, 1f);
        Assert.Equal(new[] { "-100" }, popups);
        // A wait of 0.35 s lets the next tap chain into a second step, shown as "-110". The
        // earlier popup has gone back to its pool by now, so the "-100" here is this chain's first
        // step.
        tap(1500f, 0.35f);
        tap(1500f, 0.8f);
        Assert.Equal(new[] { "-100", "-110" }, popups);
        // The tap comes 0.95 - lands seconds after the attack press, and the block is raised right
        // after it. At 0.75 s the block fails and health drops; at 0.5 s it holds.
        foreach (float lands in new[] { 0.2f, 0.45f })
        {
            float health = player.Health;
            enemy.OnAttackPressed();
            EngineHost.Run(0.95f - lands);
            tap(1500f, 0f);
            EngineHost.TouchDown(new Vector2(300f, 540f));
            EngineHost.Run(1f);
            EngineHost.TouchUp();
            Assert.Equal(lands < 0.4f, player.Health < health);
        }
    }

    [Fact]
    public void APerfectBlockWithCounterDoublesTheNextHitOnly()
    {
        startBattle();
        // Counter is unlocked and its tutorial marked as shown only after the battle has started.
        PlayerManager.Instance.GetAcquiredStatForGirl(PPG.Blossom).UnlockAbility(AbiltyType.Counter);
        BTutorialManager.ShownCounterAttackTutorial = true;
        enemy.OnAttackPressed();
        EngineHost.Run(0.8f);
        // The hold starts 0.8 s into the enemy's attack. The perfect block doubles the next step
        // to "-200", while the chained second step stays "-110".
        EngineHost.TouchDown(new Vector2(300f, 540f));
        EngineHost.Run(0.2f);
        EngineHost.TouchUp();
        tap(1500f, 0.35f);
        tap(1500f, 0.8f);
        Assert.Equal(new[] { "-200", "-110" }, popups);
    }

    [Fact]
    public void AnAttackPressLiftedOnTheBlockHalfHitsAtOnceUncharged()
    {
        startBattle();
        PlayerManager.Instance.GetAcquiredStatForGirl(PPG.Blossom).UnlockAbility(AbiltyType.ChargeAttack);
        BTutorialManager.ShownChargeAttackTutorial = true;
        // A press that starts on the attack half but lifts at x 600, on the block half, hits at
        // once for a plain "-100" rather than a charged hit.
        EngineHost.TouchDown(new Vector2(1500f, 540f));
        EngineHost.TouchMove(new Vector2(600f, 540f));
        EngineHost.TouchUp();
        EngineHost.Run(0.7f);
        Assert.Equal(new[] { "-100" }, popups);
    }

    [Fact]
    public void TheEnemysDefeatEndsTheBattle()
    {
        startBattle();
        // The agent is kept in a local because the enemy property reads the battle manager again.
        // Unity's == on this reference reports null once the object is destroyed.
        BEnemyAgent foe = enemy;
        // Taps at most 60 times, stopping as soon as the battle ends.
        for (int i = 0; i < 60 && BattleManager.InBattle; i++)
        {
            tap(1500f);
        }
        Assert.Equal(GameState.Navigation, BattleManager.CurrentGameState);
        Assert.True(foe == null);
    }

    [Fact]
    public void AHugeCriticalChangeReadsMinus9999AndItsPopupGoesBackToThePoolAtItsBaseSize()
    {
        startBattle();
        // The second argument marks the change as critical; -1000 shows as "-9999".
        enemy.UpdateHealthAndUpdateUI(-1000f, true);
        TMPro.TextMeshProUGUI text = Object.FindObjectOfType<BHealthChangePopup>().GetComponent<TMPro.TextMeshProUGUI>();
        Assert.Equal("-9999", text.text);
        // A critical popup is drawn at 1.5 times its base size. After 1.2 s it is inactive and
        // back at its base size.
        float baseSize = text.fontSize / 1.5f;
        EngineHost.Run(1.2f);
        Assert.False(text.gameObject.activeSelf);
        Assert.Equal(baseSize, text.fontSize);
    }
}
