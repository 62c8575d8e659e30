/*
 * Checks the Bootup scene's splash sequence by clock steps. start gives a fresh save with the
 * agreement flag set and captures engine output, and on tells whether a named object is active in
 * the hierarchy. The tests then check which splash shows at each time, whether an ad was requested
 * and when the Story scene loads.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BootupTests
{
    private static StringWriter start(bool _seenAgreement)
    {
        StringWriter output = new StringWriter();
        // Output is captured so the tests can look for the "ad requested" line.
        EngineHost.Output = output;
        World.Start("Bootup", () => BTitleOverlay.HasSeenAgreement = _seenAgreement);
        return output;
    }

    private static bool on(string _name)
    {
        return EngineHost.SceneObjects.Any(_go => _go.name == _name && _go.activeInHierarchy);
    }

    [Fact]
    public void ANewPlayerSeesEveryStepThenTheStoryAfterTheFallback()
    {
        StringWriter output = start(false);
        // For a new player, nothing shows at 1.5 s. CFSplash shows at 3 s, TMSSplash at 6 s and
        // AdDisclaimer at 9 s. By 12 s the ad is requested and the disclaimer is gone; the scene
        // is still Bootup at 15.5 s and Story at 17 s.
        EngineHost.Run(1.5f);
        Assert.False(on("CFSplash"));
        EngineHost.Run(1.5f);
        Assert.True(on("CFSplash"));
        EngineHost.Run(3f);
        Assert.True(on("TMSSplash") && !on("CFSplash"));
        EngineHost.Run(3f);
        Assert.True(on("AdDisclaimer") && !on("TMSSplash"));
        EngineHost.Run(3f);
        Assert.False(on("AdDisclaimer"));
        Assert.Contains("ad requested", output.ToString());
        EngineHost.Run(3.5f);
        Assert.Equal("Bootup", EngineHost.ActiveSceneName);
        EngineHost.Run(1.5f);
        Assert.Equal("Story", EngineHost.ActiveSceneName);
    }

    [Fact]
    public void APlayerWhoWentThroughTheTitleGoesToTheStoryAfterTheAdNoticeOrItsSkip()
    {
        World.Start("Title");
        Program.click("Play");
        EngineHost.Run(1f);
        Assert.Equal("Upgrades", EngineHost.ActiveSceneName);
        BTitleOverlay.HasSeenAgreement = false;
        // Load re-reads the save written during the title visit. Bootup is then loaded directly,
        // with no new folder, so that save stays in use.
        SaveLoadManager.Load();
        StringWriter output = new StringWriter();
        EngineHost.Output = output;
        SceneManager.LoadScene("Bootup");
        EngineHost.Run(10f);
        Assert.True(on("AdDisclaimer"));
        EngineHost.Run(1.5f);
        Assert.Equal("Story", EngineHost.ActiveSceneName);

        start(true);
        // With no network and the skip pressed at 9 s, Story loads within 0.6 s and no ad is
        // requested.
        Application.internetReachability = NetworkReachability.NotReachable;
        EngineHost.Run(9f);
        Program.click("SkipButton");
        EngineHost.Run(0.6f);
        // Reachability is restored before the asserts, so a failing assert doesn't leave it
        // changed for later tests.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Equal("Story", EngineHost.ActiveSceneName);
        Assert.DoesNotContain("ad requested", output.ToString());
    }

    [Fact]
    public void SkippingASplashMovesOnOnceAfterItsFade()
    {
        start(false);
        EngineHost.Run(3f);
        // The skip hides its button at once. The current splash stays for 0.4 s while it fades,
        // and the next one is up by 0.6 s. By 2.2 s the button is back and the screen fade is
        // clear.
        Program.click("SkipButton");
        Assert.False(on("SkipButton"));
        EngineHost.Run(0.4f);
        Assert.True(on("CFSplash"));
        EngineHost.Run(0.2f);
        Assert.True(on("TMSSplash") && !on("CFSplash"));
        EngineHost.Run(1.6f);
        Assert.True(on("SkipButton") && on("TMSSplash"));
        Assert.Equal(0f, EngineHost.SceneObjects.First(_go => _go.name == "ScreenFade").GetComponent<Image>().color.a);
    }
}
