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

    private static float x(string _name)
    {
        return find(_name).transform.localPosition.x;
    }

    private static string save()
    {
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
        Program.click("Options");
        Program.click("Settings");
        EngineHost.Run(1f);
        Assert.Equal(0f, x("OptionsPanel"), 1);
        Assert.Equal(1920f, x("SettingsPanel"), 1);
        Program.click("Settings");
        Program.click("Back");
        EngineHost.Run(1f);
        Assert.Equal(-1920f, x("OptionsPanel"), 1);
        Assert.Equal(0f, x("SettingsPanel"), 1);
        Program.click("Back");
        EngineHost.Run(1f);
        Assert.Equal(0f, x("OptionsPanel"), 1);
        Assert.Equal(1920f, x("SettingsPanel"), 1);
        File.Delete(Path.Combine(Application.persistentDataPath, "save.txt"));
        Program.click("Close");
        EngineHost.Run(1f);
        Assert.Equal(1920f, x("OptionsPanel"), 1);
        Assert.False(find("OptionsOverlay").activeSelf);
        Assert.Contains("MusicMuted=False", save());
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
        EngineHost.Frame();
        Assert.True(BAudioManager.Instance.GetComponent<AudioSource>().mute);
        Program.click("Back");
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
        Program.click("ConfirmNo");
        Assert.Equal(changed, save());
        Assert.Equal(100u, PlayerManager.Instance.Coins);
        Program.click("ResetData");
        Program.click("ConfirmYes");
        Assert.Equal(defaults, save());
        Assert.False(BAudioManager.MusicMuted || PlayerManager.IsGirlUnlocked(PPG.Bubbles));
    }
}
