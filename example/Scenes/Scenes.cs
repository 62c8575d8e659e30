// The host's part: the scenes Unity would load from its scene files, registered by name and built
// in code.
using UnityEngine;

public static class Scenes
{
    public static void RegisterAll()
    {
        EngineHost.RegisterScene("Bootup", BootupScene.Build);
        EngineHost.RegisterScene("Title", TitleScene.Build);
        EngineHost.RegisterScene("Upgrades", UpgradesScene.Build);
        EngineHost.RegisterScene("Gameplay", GameplayScene.Build);
        EngineHost.RegisterScene("Story", null);
        EngineHost.RegisterScene("banner", null);
        EngineHost.RegisterScene("Credits", null);
    }
}
