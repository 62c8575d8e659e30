// The host's part: the "Bootup" scene as Unity would load it, built in code.
using UnityEngine;
using UnityEngine.UI;

public static class BootupScene
{
    public static void Build()
    {
        GameObject canvas = SceneKit.MakeUI("BootupCanvas", null, 0f, 0f, 1920f, 1080f);
        BBootupFlowManager flow = SceneKit.Make("BootupFlowManager").AddComponent<BBootupFlowManager>();
        GameObject movie = SceneKit.MakeUI("CNMovie", canvas.transform);
        SceneKit.Add<BCNMoviePlayerCallback>(movie, "BFManager", flow, "clipSeconds", 2f);
        flow.CFSplash = SceneKit.MakeImage("CFSplash", canvas.transform, 0f, 0f, "cf_splash").gameObject;
        flow.TMSSplash = SceneKit.MakeImage("TMSSplash", canvas.transform, 0f, 0f, "tms_splash").gameObject;
        flow.AdDisclaimer = SceneKit.MakeImage("AdDisclaimer", canvas.transform, 0f, 0f, "ad_disclaimer").gameObject;
        flow.CFSplash.SetActive(false);
        flow.TMSSplash.SetActive(false);
        flow.AdDisclaimer.SetActive(false);
        Button skip = SceneKit.MakeButton("SkipButton", canvas.transform, flow.SkipToNext, 800f, -450f);
        // The skip also stops the movie, so its end can't start the splash a second time.
        skip.onClick.AddListener(() => movie.SetActive(false));
        flow.SkipButton = skip.gameObject;
    }
}
