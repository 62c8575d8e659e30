using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchTests
{
    private readonly ITestOutputHelper output;
    public ScratchTests(ITestOutputHelper _o) { output = _o; }

    [Fact]
    public void Scratch()
    {
        GameObject p = null, e = null;
        World.Start("Story", () => { BTutorialManager.InTutorial = false; PlayerManager.UnlockGirl(PPG.Blossom); PlayerManager.SetActiveGirl(PPG.Blossom);
        EngineHost.RegisterScene("Story", () => {
        var tut = new GameObject("tut").AddComponent<BTutorialManager>();
        tut.enabled = false;
        var canvas = SceneKit.MakeUI("Canvas", null, 960, 540);
        BattleScene.AddBattleUI(canvas.transform);
        p = SceneKit.Make("Player", null, 500, 500); BattleScene.AddPlayerParts(p);
        e = SceneKit.Make("Enemy", null, 1400, 500); BattleScene.AddEnemyParts(e, EnemyType.Brute); }); });
        EngineHost.Frame();
        var player = p.GetComponent<BPlayerAgent>(); var enemy = e.GetComponent<BEnemyAgent>();
        typeof(BattleManager).GetProperty("PlayerPartyLead").SetValue(null, player);
        typeof(BattleManager).GetProperty("EnemyPartyLead").SetValue(null, enemy);
        BattleManager.CurrentGameState = GameState.Battle;
        int hits = 0; player.HandleSuccessfulAttack += () => hits++;
        var sw = new System.IO.StringWriter(); EngineHost.Output = sw;
        for (int i = 0; i < 8; i++) { EngineHost.TouchDown(new Vector2(1500, 500)); EngineHost.TouchUp(); EngineHost.Run(0.6f);
            output.WriteLine($"i={i} hits={hits} stunned={player.IsStunned} att={player.IsAttacking} stamina bar={EngineHost.SceneObjects.First(g => g.name == "StaminaBar").transform.localScale.x} {Texts()}"); }
        EngineHost.Run(5f);
        output.WriteLine($"after 5s stunned={player.IsStunned}");
        enemy.OnAttackPressed(); EngineHost.Run(1.2f);
        output.WriteLine($"health {player.Health} {Texts()}");
        EngineHost.TouchDown(new Vector2(100, 500)); EngineHost.Run(0.5f);
        enemy.OnAttackPressed(); EngineHost.Run(1.2f);
        output.WriteLine($"blocked health {player.Health} bar={EngineHost.SceneObjects.First(g => g.name == "StaminaBar").transform.localScale.x}");
        EngineHost.TouchUp(); EngineHost.Run(3f);
        output.WriteLine(sw.ToString());
    }
    string Texts() => string.Join(",", EngineHost.SceneObjects.Where(g => g.activeInHierarchy && g.name.StartsWith("HealthChangePopup")).Select(g => g.GetComponent<TMPro.TextMeshProUGUI>().text));
}
