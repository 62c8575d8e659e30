// The host's part: the "Title" scene as Unity would load it, built in code.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class TitleScene
{
    public static void Build()
    {
        GameObject canvas = SceneKit.MakeUI("Canvas", null, 0f, 0f, 1920f, 1080f);
        BTitleOverlay title = SceneKit.Add<BTitleOverlay>(canvas);
        SceneKit.MakeButton("Play", canvas.transform, title.GoToUpgrade, 0f, -200f);
        SceneKit.MakeButton("Options", canvas.transform, () => BOptionsAndSettingsOverlay.LaunchOptionsOverlay(), 0f, -350f);

        GameObject go = MakeOverlay("OptionsOverlay", canvas.transform, out Image bg);
        BOptionsAndSettingsOverlay o = null;
        Transform options = SceneKit.MakeUI("OptionsPanel", go.transform, 0f, 0f, 1200f, 800f).transform;
        RectTransform settingsButton = button("Settings", options, () => o.OnSettings(), -300f, 100f);
        RectTransform rateUs = button("RateUs", options, () => o.OnRateUs(), 300f, 100f);
        RectTransform achievements = button("Achievements", options, () => o.OnCheevos(), -300f, -100f);
        RectTransform leaderboards = button("Leaderboards", options, () => o.OnLeaderboards(), 300f, -100f);
        RectTransform credits = button("Credits", options, () => o.OnCredits(), 0f, -300f);
        button("Close", options, () => o.OnCloseOptions(), 550f, 350f);

        Transform settings = SceneKit.MakeUI("SettingsPanel", go.transform, 0f, 0f, 1200f, 800f).transform;
        Button music = SceneKit.MakeButton("Music", settings, () => o.OnToggleMusicMute(), -300f, 250f);
        SceneKit.MakeImage("MusicIcon", music.transform, 0f, 0f, "MusicOn");
        Button sfx = SceneKit.MakeButton("Sfx", settings, () => o.OnToggleSfxMute(), 300f, 250f);
        SceneKit.MakeImage("SfxIcon", sfx.transform, 0f, 0f, "SfxOn");
        Button notifications = SceneKit.MakeButton("Notifications", settings, () => o.OnNotifications(), 0f, 100f);
        button("ResetData", settings, () => o.OnResetData(), 0f, -50f);
        button("TermsOfUse", settings, () => o.OnTermsOfUse(), -300f, -200f);
        button("PrivacyPolicy", settings, () => o.OnPrivacyPolicy(), 300f, -200f);
        button("Debug", settings, () => o.OnDebug(), 0f, -350f);
        button("Back", settings, () => o.OnCloseSettings(), -550f, 350f);

        o = SceneKit.Add<BOptionsAndSettingsOverlay>(go, "TitleOverlay", title, "bg", bg, "bgColor", new Color(0f, 0f, 0f, 0.8f), "tweenTime", 0.3f,
            "optionsOverlay", options, "settingsOverlay", settings, "settingsButton", settingsButton, "rateUsButton", rateUs,
            "achievementButton", achievements, "leaderboardButton", leaderboards, "creditsButton", credits, "musicButton", music, "sfxButton", sfx,
            "enabledMusic", new Sprite("MusicOn"), "disabledMusic", new Sprite("MusicOff"), "enabledSfx", new Sprite("SfxOn"), "disabledSfx", new Sprite("SfxOff"),
            "notificationTexts", new[] { SceneKit.MakeText("NotificationsText", notifications.transform) });
        AddConfirmAndDebug(canvas.transform);
    }

    /// <summary>
    /// A full-screen overlay object with its own CanvasScaler, a background image and a
    /// drifting parallax of one layer.
    /// </summary>
    public static GameObject MakeOverlay(string _name, Transform _canvas, out Image _bg)
    {
        GameObject go = SceneKit.MakeUI(_name, _canvas, 0f, 0f, 1920f, 1080f);
        go.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920f, 1080f);
        _bg = SceneKit.MakeImage("Background", go.transform);
        GameObject parallax = SceneKit.MakeUI("Parallax", go.transform);
        SceneKit.Add<BOverlayParallax>(parallax, "baseImage", SceneKit.MakeImage("Cloud", parallax.transform, 0f, 0f, "cloud"), "parallaxLayer", new[]
        {
            new BOverlayParallax.Layer { Direction = -1, Count = 3, SpeedRange = new RandomRangedValue(60f, 120f), SizeRange = new RandomRangedValue(0.5f, 1.5f) }
        });
        return go;
    }

    /// <summary>
    /// The scene's confirm overlay and debug panel, which hide themselves until opened.
    /// </summary>
    public static void AddConfirmAndDebug(Transform _canvas)
    {
        GameObject confirm = SceneKit.MakeUI("ConfirmOverlay", _canvas, 0f, 0f, 1920f, 1080f);
        BGenericConfirmOverlay c = null;
        Button yes = SceneKit.MakeButton("ConfirmYes", confirm.transform, () => c.OnConfirm(), 200f, -200f);
        SceneKit.MakeButton("ConfirmNo", confirm.transform, () => c.OnCancel(), -200f, -200f);
        c = SceneKit.Add<BGenericConfirmOverlay>(confirm, "bg", SceneKit.MakeImage("ConfirmBackground", confirm.transform), "bgColor", new Color(0f, 0f, 0f, 0.5f), "tweenTime", 0.2f,
            "title", SceneKit.MakeText("ConfirmTitle", confirm.transform, "", 0f, 200f), "body", SceneKit.MakeText("ConfirmBody", confirm.transform),
            "confirmLabel", SceneKit.MakeText("ConfirmLabel", yes.transform));

        GameObject debug = SceneKit.MakeUI("DebugPanel", _canvas, 0f, 0f, 1920f, 1080f);
        BDebugOverlay d = null;
        button("DebugLogs", debug.transform, () => d.OnToggleSDKLogs(), -600f, -300f);
        button("DebugScore", debug.transform, () => d.OnAddScore(), -200f, -300f);
        button("DebugEnemy", debug.transform, () => d.OnForceEnemy(), 200f, -300f);
        button("DebugStation", debug.transform, () => d.OnToggleForceStation(), 600f, -300f);
        button("DebugClose", debug.transform, () => d.OnClose(), 850f, 450f);
        d = SceneKit.Add<BDebugOverlay>(debug, "status", SceneKit.MakeText("DebugStatus", debug.transform));
    }

    private static RectTransform button(string _name, Transform _parent, UnityAction _onClick, float _x, float _y)
    {
        return (RectTransform)SceneKit.MakeButton(_name, _parent, _onClick, _x, _y).transform;
    }
}
