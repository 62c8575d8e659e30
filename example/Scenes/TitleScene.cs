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
        Button(canvas.transform, "Play", title.OnPlay);
        Button(canvas.transform, "Options", () => BOptionsAndSettingsOverlay.LaunchOptionsOverlay());
        SceneKit.MakeText("Agreement", canvas.transform, "By playing you agree to our Terms of Use and Privacy Policy.", 0f, -400f);
        SceneKit.MakeButton("TermsLink", canvas.transform, title.OpenTermsOfUse, -300f, -480f);
        SceneKit.MakeButton("PrivacyLink", canvas.transform, title.OpenPrivacyPolicy, 300f, -480f);

        GameObject go = MakeOverlay("OptionsOverlay", canvas.transform, out Image bg);
        BOptionsAndSettingsOverlay o = null;
        Transform options = SceneKit.MakeUI("OptionsPanel", go.transform).transform;
        Transform settings = SceneKit.MakeUI("SettingsPanel", go.transform).transform;
        Button(options, "Close", () => o.OnCloseOptions());
        Button notifications = Button(settings, "Notifications", () => o.OnNotifications());
        Button(settings, "ResetData", () => o.OnResetData());
        Button(settings, "TermsOfUse", () => o.OnTermsOfUse());
        Button(settings, "PrivacyPolicy", () => o.OnPrivacyPolicy());
        Button(settings, "Debug", () => o.OnDebug());
        Button(settings, "Back", () => o.OnCloseSettings());
        o = SceneKit.Add<BOptionsAndSettingsOverlay>(go, "TitleOverlay", title, "bg", bg, "bgColor", new Color(0f, 0f, 0f, 0.8f), "tweenTime", 0.3f,
            "optionsOverlay", options, "settingsOverlay", settings, "settingsButton", Button(options, "Settings", () => o.OnSettings()).transform,
            "achievementButton", Button(options, "Achievements", () => o.OnCheevos()).transform, "rateUsButton", Button(options, "RateUs", () => o.OnRateUs()).transform,
            "leaderboardButton", Button(options, "Leaderboards", () => o.OnLeaderboards()).transform, "creditsButton", Button(options, "Credits", () => o.OnCredits()).transform,
            "musicButton", Button(settings, "Music", () => o.OnToggleMusicMute(), true), "sfxButton", Button(settings, "Sfx", () => o.OnToggleSfxMute(), true),
            "enabledMusic", new Sprite("MusicOn"), "disabledMusic", new Sprite("MusicOff"), "enabledSfx", new Sprite("SfxOn"), "disabledSfx", new Sprite("SfxOff"),
            "notificationTexts", new[] { SceneKit.MakeText("NotificationsText", notifications.transform) });
        AddConfirmAndDebug(canvas.transform);
    }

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

    public static void AddConfirmAndDebug(Transform _canvas)
    {
        Transform confirm = SceneKit.MakeUI("ConfirmOverlay", _canvas).transform;
        BGenericConfirmOverlay c = null;
        Button yes = Button(confirm, "ConfirmYes", () => c.OnConfirm());
        Button(confirm, "ConfirmNo", () => c.OnCancel());
        c = SceneKit.Add<BGenericConfirmOverlay>(confirm.gameObject, "bg", SceneKit.MakeImage("ConfirmBackground", confirm), "bgColor", new Color(0f, 0f, 0f, 0.5f),
            "tweenTime", 0.2f, "title", SceneKit.MakeText("ConfirmTitle", confirm), "body", SceneKit.MakeText("ConfirmBody", confirm),
            "confirmLabel", SceneKit.MakeText("ConfirmLabel", yes.transform));

        Transform debug = SceneKit.MakeUI("DebugPanel", _canvas).transform;
        BDebugOverlay d = null;
        Button(debug, "DebugLogs", () => d.OnToggleSDKLogs());
        Button(debug, "DebugScore", () => d.OnAddScore());
        Button(debug, "DebugEnemy", () => d.OnForceEnemy());
        Button(debug, "DebugStation", () => d.OnToggleForceStation());
        Button(debug, "DebugClose", () => d.OnClose());
        d = SceneKit.Add<BDebugOverlay>(debug.gameObject, "status", SceneKit.MakeText("DebugStatus", debug));
    }

    /// <summary>
    /// In the next row of _parent.
    /// </summary>
    public static Button Button(Transform _parent, string _name, UnityAction _onClick, bool _icon = false)
    {
        Button button = SceneKit.MakeButton(_name, _parent, _onClick, 0f, 400f - 120f * _parent.childCount);
        if (_icon)
        {
            SceneKit.MakeImage(_name + "Icon", button.transform, 0f, 0f, _name + "On");
        }
        return button;
    }
}
