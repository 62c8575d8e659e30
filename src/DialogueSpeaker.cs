/// <summary>
/// Who says a line; the three girls sit at their PPG values.
/// </summary>
public enum DialogueSpeaker
{
    HeartShard,
    Blossom,
    Bubbles,
    Buttercup,
    Bliss
}
