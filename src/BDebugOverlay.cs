/*
 * Keeps debug switches as static properties for other code to read, and lets the panel's buttons
 * change them. Awake registers the one instance and hides the panel, so LaunchDebug needs that
 * Awake to have run; each handler changes one switch, then rewrites the status line.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// The debug panel; its switches change how the world is generated.
/// </summary>
public class BDebugOverlay : BBaseOverlay
{
    private static BDebugOverlay instance;

    [SerializeField] private TextMeshProUGUI status;

    public static bool HideSDKLogs { get; private set; }

    /// <summary>
    /// Added to the progress the world generator checks, to reach objectives and environments
    /// sooner.
    /// </summary>
    public static uint ScoreModifier { get; private set; }

    public static bool ShouldForceEnemy { get; private set; }
    public static EnemyType DebugForceEnemy { get; private set; }
    public static bool ShouldForceStation { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        instance = this;
        gameObject.SetActive(false);
    }

    public static void LaunchDebug(bool _fromPause)
    {
        instance.gameObject.SetActive(true);
        instance.showStatus();
    }

    public void OnToggleSDKLogs()
    {
        HideSDKLogs = !HideSDKLogs;
        showStatus();
    }

    public void OnAddScore()
    {
        // Each press pushes progress one whole environment further.
        ScoreModifier += EnvironmentManager.RoomsPerEnvironment;
        showStatus();
    }

    /// <summary>
    /// Off, then each enemy type, then off.
    /// </summary>
    public void OnForceEnemy()
    {
        if (ShouldForceEnemy)
            DebugForceEnemy = (EnemyType)(((int)DebugForceEnemy + 1) % Enum.GetValues(typeof(EnemyType)).Length);
        // From off, a press turns forcing on and keeps the current type; while on, a press moves
        // to the next type, wrapping past the last, and turns forcing off on landing at Brute.
        ShouldForceEnemy = !ShouldForceEnemy || DebugForceEnemy != EnemyType.Brute;
        showStatus();
    }

    public void OnToggleForceStation()
    {
        ShouldForceStation = !ShouldForceStation;
        showStatus();
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    protected override void onEscape()
    {
        OnClose();
    }

    private void showStatus()
    {
        // Shows "Off" instead of the type while forcing is off.
        status.text = string.Format("Logs hidden {0}, score +{1}, enemy {2}, stations {3}", HideSDKLogs, ScoreModifier, ShouldForceEnemy ? DebugForceEnemy.ToString() : "Off", ShouldForceStation);
    }
}
