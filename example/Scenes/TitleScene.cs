// The host's part: the "Title" scene as Unity would load it, built in code.
using UnityEngine;

public static class TitleScene
{
    public static void Build()
    {
    }
}
