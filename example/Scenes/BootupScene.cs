// The host's part: the "Bootup" scene as Unity would load it, built in code.
using UnityEngine;

public static class BootupScene
{
    public static void Build()
    {
        GameObject canvas = SceneKit.MakeUI("BootupCanvas", null, 0f, 0f, 1920f, 1080f);
        BBootupFlowManager flow = SceneKit.Make("BootupFlowManager").AddComponent<BBootupFlowManager>();
        SceneKit.Add<BCNMoviePlayerCallback>(SceneKit.MakeUI("CNMovie", canvas.transform), "BFManager", flow, "clipSeconds", 2f);
        flow.CFSplash = SceneKit.MakeImage("CFSplash", canvas.transform, 0f, 0f, "cf_splash").gameObject;
        flow.TMSSplash = SceneKit.MakeImage("TMSSplash", canvas.transform, 0f, 0f, "tms_splash").gameObject;
        flow.AdDisclaimer = SceneKit.MakeImage("AdDisclaimer", canvas.transform, 0f, 0f, "ad_disclaimer").gameObject;
        flow.CFSplash.SetActive(false);
        flow.TMSSplash.SetActive(false);
        flow.AdDisclaimer.SetActive(false);
        flow.SkipButton = SceneKit.MakeButton("SkipButton", canvas.transform, flow.SkipToNext, 800f, -450f).gameObject;
    }
}
