// The host's part: the "Bootup" scene as Unity would load it, built in code.
using UnityEngine;

public static class BootupScene
{
    public static void Build()
    {
    }
}
