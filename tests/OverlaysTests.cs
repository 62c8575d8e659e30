/*
 * Drives the options, settings, reset and pause overlays by clicking named buttons, then checks
 * panel positions, time scale and the save file. The options panel rests at x 0 and leaves to
 * -1920 or 1920. The settings panel waits at 1920 until it slides to 0.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OverlaysTests
{
    private static GameObject find(string _name)
    {
        return EngineHost.SceneObjects.First(_go => _go.name == _name);
    }

    private static void panelsAt(float _options, float _settings)
    {
        // Positions are compared to one decimal place.
        Assert.Equal(_options, find("OptionsPanel").transform.localPosition.x, 1);
        Assert.Equal(_settings, find("SettingsPanel").transform.localPosition.x, 1);
    }

    private static string save()
    {
        // Reads the save file in the folder that World.Start created.
        return File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.txt"));
    }

    private static void toSettings()
    {
        World.Start("Title");
        Program.click("Options");
        EngineHost.Run(1f);
        Program.click("Settings");
        EngineHost.Run(1f);
    }

    [Fact]
    public void OptionsPanelsSlideWhereTheCodeSetsRefuseClicksWhileMovingAndCloseWithASave()
    {
        World.Start("Title");
        // The second click lands while the options panel is still sliding in and is ignored, so a
        // second later the settings panel is still off screen.
        Program.click("Options");
        Program.click("Settings");
        EngineHost.Run(1f);
        panelsAt(0f, 1920f);
        Program.click("Settings");
        // This Back click comes while the settings panel is sliding in and is ignored; only the
        // later Back returns to options.
        Program.click("Back");
        EngineHost.Run(1f);
        panelsAt(-1920f, 0f);
        Program.click("Back");
        EngineHost.Run(1f);
        panelsAt(0f, 1920f);
        // The save is deleted so the check below shows that closing writes a new one.
        File.Delete(Path.Combine(Application.persistentDataPath, "save.txt"));
        Program.click("Close");
        EngineHost.Run(1f);
        panelsAt(1920f, 1920f);
        Assert.False(find("OptionsOverlay").activeSelf);
        Assert.Contains("MusicMuted=False", save());

        // With time stopped, the overlay still opens and closes within a second of play.
        Time.timeScale = 0f;
        Program.click("Options");
        EngineHost.Run(1f);
        panelsAt(0f, 1920f);
        Program.click("Close");
        EngineHost.Run(1f);
        Assert.False(find("OptionsOverlay").activeSelf);
    }

    [Fact]
    public void MusicMuteSwitchesTheFlagAndIconsAndOutlivesASaveAndALoad()
    {
        toSettings();
        Program.click("Music");
        Assert.True(BAudioManager.MusicMuted);
        Assert.Equal("MusicOff", find("MusicIcon").GetComponent<Image>().sprite.name);
        Program.click("Music");
        Assert.Equal("MusicOn", find("MusicIcon").GetComponent<Image>().sprite.name);
        Program.click("Music");
        // A frame passes before the audio source's mute is checked.
        EngineHost.Frame();
        Assert.True(BAudioManager.Instance.GetComponent<AudioSource>().mute);
        Program.click("Back");
        // Load reads the flag back from the save file, so it stays true only if it was saved
        // before the load.
        SaveLoadManager.Load();
        Assert.True(BAudioManager.MusicMuted);
    }

    [Fact]
    public void ResetDataConfirmedBringsBackEveryDefaultAndCancelledChangesNothing()
    {
        toSettings();
        SaveLoadManager.Save();
        string defaults = save();
        PlayerManager.Instance.Coins = 100;
        PlayerManager.UnlockGirl(PPG.Bubbles);
        BAudioManager.MusicMuted = true;
        SaveLoadManager.Save();
        string changed = save();
        Program.click("ResetData");
        // Cancelling leaves both the save and the in-memory coins untouched. Confirming rewrites
        // the save to exactly the text of a default save.
        Program.click("ConfirmNo");
        Assert.Equal(changed, save());
        Assert.Equal(100u, PlayerManager.Instance.Coins);
        Program.click("ResetData");
        Program.click("ConfirmYes");
        Assert.Equal(defaults, save());
        Assert.False(BAudioManager.MusicMuted || PlayerManager.IsGirlUnlocked(PPG.Bubbles));
    }

    [Fact]
    public void PauseStopsTimeAndShowsTheGirlsResumesAfterThePanelsLeaveAndRestartsOnAConfirm()
    {
        World.Start("Gameplay", () => { BTutorialManager.InTutorial = false; PlayerManager.UnlockGirl(PPG.Blossom); PlayerManager.SetActiveGirl(PPG.Blossom); });
        Program.click("Pause");
        EngineHost.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(find("Blossom").activeInHierarchy && !find("Bubbles").activeSelf);
        Program.click("Resume");
        // Time stays stopped for the first half second after Resume and runs again by one second,
        // once the panels have left.
        EngineHost.Run(0.5f);
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Run(0.5f);
        Assert.Equal(1f, Time.timeScale);

        Program.click("Pause");
        Program.click("Quit");
        // The first Escape, pressed after Quit, leaves the game paused; the second unpauses it.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1f);
        Assert.True(BPauseOverlay.IsPaused);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(1f);
        Assert.False(BPauseOverlay.IsPaused);

        StringWriter output = new StringWriter();
        EngineHost.Output = output;
        Program.click("Pause");
        // Confirming a restart reloads Gameplay and puts time back to normal speed.
        Program.click("Restart");
        Program.click("ConfirmYes");
        EngineHost.Run(1f);
        Assert.Contains("scene loaded: Gameplay", output.ToString());
        Assert.Equal(1f, Time.timeScale);
    }
}
