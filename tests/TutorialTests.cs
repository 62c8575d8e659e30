/*
 * Plays through the tutorial lessons and checks when each shows, whether it stops time and that
 * its flag is saved. shown finds a lesson by the start of a fully opaque text, and touch taps or
 * holds at an x position. startBattle starts Gameplay past the first tutorial with chosen unlocks,
 * then swipes into a fight.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    private static BPlayerAgent player => BattleManager.PlayerPartyLead;
    private static string saved => File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.txt"));

    /// <summary>
    /// Only text at alpha exactly 1 counts, so a lesson still fading in or out is not treated as
    /// shown.
    /// </summary>
    private static bool shown(string _start) => Object.FindObjectsOfType<TextMeshProUGUI>().Any(_t => _t.text.StartsWith(_start) && _t.color.a == 1f);

    private static void touch(float _x, float _seconds, bool _hold = false)
    {
        EngineHost.TouchDown(new Vector2(_x, 540f));
        // With _hold the finger stays down, and the test lifts it itself later.
        if (!_hold)
            EngineHost.TouchUp();
        EngineHost.Run(_seconds);
    }

    private static void swipeToBattle()
    {
        for (int i = 0; i < 5 && !BattleManager.InBattle; i++)
        {
            EngineHost.TouchDown(new Vector2(1400f, 540f));
            EngineHost.TouchMove(new Vector2(600f, 540f));
            EngineHost.TouchUp();
            EngineHost.Run(1f);
        }
        // One more second after the battle starts lets its opening lesson appear.
        EngineHost.Run(1f);
    }

    private static void startBattle(bool _aura, AbiltyType _ability = AbiltyType.ChargeAttack)
    {
        World.Start("Gameplay", () =>
        {
            BTutorialManager.InTutorial = false;
            BTutorialManager.RoomsTillFirstHeartShard = -1;
            PlayerManager.UnlockGirl(PPG.Blossom);
            PlayerManager.SetActiveGirl(PPG.Blossom);
            if (_aura)
            {
                AcquiredStats stats = PlayerManager.Instance.GetAcquiredStatForGirl(PPG.Blossom);
                stats.UnlockAbility(_ability);
                stats.UnlockAura(0);
                // Marking these lessons as shown leaves the charge lesson as the only one that can
                // appear.
                BTutorialManager.ShownStun = BTutorialManager.ShownCharacterSwap = true;
            }
        });
        swipeToBattle();
    }

    [Fact]
    public void FirstRunEndsSavedOnceTheScriptedHitIsBlocked()
    {
        // No setup action runs, so the tutorial flags keep their defaults and the first-run
        // tutorial plays.
        World.Start("Gameplay");
        Program.click("BlossomButton");
        EngineHost.Run(3f);
        for (int i = 0; i < 3; i++)
            Program.click("DialogNextButton");
        EngineHost.Run(1.5f);
        swipeToBattle();
        Assert.True(shown("It's battle"));
        touch(1500f, 0.7f);
        touch(1500f, 1.5f);
        Assert.True(shown("Each attack"));
        // Time is stopped while the attack lesson shows.
        Assert.Equal(0f, Time.timeScale);
        for (int i = 0; i < 4; i++)
            touch(1500f, 0.7f);
        EngineHost.Run(3f);
        Assert.True(shown("This enemy"));
        // A plain left tap doesn't stop the scripted hit. Health drops, refills within five
        // seconds and the lesson repeats.
        touch(300f, 1f);
        Assert.True(player.Health < player.MaxHealth);
        EngineHost.Run(5f);
        Assert.Equal(player.MaxHealth, player.Health);
        Assert.True(shown("This enemy"));
        // Holding the left half shows the blocking lesson. A later left tap blocks the hit with
        // health still full, and the save then records the tutorial as over.
        touch(300f, 1.5f, true);
        Assert.True(shown("Blocking"));
        EngineHost.TouchUp();
        EngineHost.Run(6f);
        Assert.True(shown("Tap the left"));
        touch(300f, 1.5f);
        Assert.Equal(player.MaxHealth, player.Health);
        Assert.Contains("InTutorial=False", saved);
    }

    [Fact]
    public void StunLessonOnTheFirstStunOnly()
    {
        startBattle(false);
        // Seven hits stun the girl, which shows the stun lesson and stops time. The next tap moves
        // on and the flag is saved.
        for (int i = 0; i < 7; i++)
            touch(1500f, 0.7f);
        Assert.True(shown("Oh no!"));
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Run(1f);
        touch(1500f, 4f);
        Assert.Contains("ShownStun=True", saved);
        // Up to 20 taps win the fight, then a new battle begins. The second stun keeps time
        // running and shows no lesson.
        for (int i = 0; i < 20 && BattleManager.InBattle; i++)
            touch(1500f, 0.7f);
        EngineHost.Run(4f);
        swipeToBattle();
        for (int i = 0; i < 8 && !player.IsStunned; i++)
            touch(1500f, 0.7f);
        Assert.True(player.IsStunned);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(shown("Oh no!"));
    }

    [Fact]
    public void ChargeLessonOnlyWithChargeAttackAsksAgainAfterAPlainTap()
    {
        // BiggerCombo alone doesn't start the charge lesson. Each startBattle resets the world, so
        // the second call starts clean with ChargeAttack.
        startBattle(true, AbiltyType.BiggerCombo);
        Assert.False(shown("You unlocked"));
        startBattle(true);
        Assert.True(shown("You unlocked"));
        // A plain tap during the lesson shows a "+2147483647" popup, which is int.MaxValue, and
        // the lesson asks again. A half-second hold moves it on, and releasing saves the flag.
        touch(1500f, 1.5f);
        Assert.Contains("+2147483647", Object.FindObjectsOfType<BHealthChangePopup>().Select(_p => _p.GetComponent<TextMeshProUGUI>().text));
        EngineHost.Run(1f);
        Assert.True(shown("You unlocked"));
        touch(1500f, 0.5f, true);
        Assert.True(shown("Once the"));
        touch(1500f, 3f);
        Assert.Contains("ShownChargeAttackTutorial=True", saved);
    }
}
