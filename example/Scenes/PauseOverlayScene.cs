// The host's part: the pause overlay of the "Gameplay" scene, built in code.
using UnityEngine;
using UnityEngine.UI;

public static class PauseOverlayScene
{
    public static void Add(Transform _canvas)
    {
        GameObject go = TitleScene.MakeOverlay("PauseOverlay", _canvas, out Image bg);
        BPauseOverlay o = null;
        RectTransform left = (RectTransform)SceneKit.MakeUI("LeftPanel", go.transform, -480f, 0f, 800f, 900f).transform;
        RectTransform right = (RectTransform)SceneKit.MakeUI("RightPanel", go.transform, 480f, 0f, 800f, 900f).transform;
        Transform globe = SceneKit.MakeImage("Globe", left, 0f, 100f, "globe").transform;
        GameObject flag = SceneKit.MakeUI("Flag", globe, 0f, 220f);
        flag.AddComponent<tk2dSpriteAnimator>();
        TMPro.TextMeshProUGUI loop = SceneKit.MakeText("LoopMultiplier", left, "", 250f, 350f);
        TitleScene.Button(right, "Resume", () => o.Resume());
        TitleScene.Button(right, "Restart", () => o.Restart());
        TitleScene.Button(right, "Quit", () => o.Quit());
        TitleScene.Button(right, "Debug", () => o.LaunchDebug());
        o = SceneKit.Add<BPauseOverlay>(go, "bg", bg, "bgColor", new Color(0f, 0f, 0f, 0.75f), "tweenTime", 0.3f, "rightPanel", right, "leftPanel", left,
            "musicButton", TitleScene.Button(right, "Music", () => o.ToggleMusicMute(), true), "sfxButton", TitleScene.Button(right, "Sfx", () => o.ToggleSfxMute(), true),
            "enabledMusic", new Sprite("MusicOn"), "disabledMusic", new Sprite("MusicOff"), "enabledSfx", new Sprite("SfxOn"), "disabledSfx", new Sprite("SfxOff"),
            "globe", globe, "tick", SceneKit.MakeImage("Tick", globe, 0f, 200f, "tick").transform, "flag", flag.transform,
            "blossom", SceneKit.MakeImage("Blossom", left, -250f, -300f, "blossom").gameObject,
            "bubbles", SceneKit.MakeImage("Bubbles", left, 0f, -300f, "bubbles").gameObject,
            "buttercup", SceneKit.MakeImage("Buttercup", left, 250f, -300f, "buttercup").gameObject,
            "loopMultiplier", loop, "loopBurstPfx", SceneKit.MakeImage("LoopBurst", loop.transform, 0f, 0f, "burst").gameObject);
        TitleScene.AddConfirmAndDebug(_canvas);
    }
}
