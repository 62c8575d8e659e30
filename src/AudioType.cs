/// <summary>
/// Chooses which kind of sound BAudioManager.ToggleMuteSound flips; anything but Music flips Sfx.
/// </summary>
public enum AudioType
{
    Music,
    Sfx
}
