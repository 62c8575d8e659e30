// The host's part: the "Upgrades" scene as Unity would load it, built in code.
using UnityEngine;

public static class UpgradesScene
{
    public static void Build()
    {
    }
}
