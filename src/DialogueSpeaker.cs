public enum DialogueSpeaker
{
    HeartShard
}
