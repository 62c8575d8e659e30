using UnityEngine;

/// <summary>
/// The voice lines a girl says when something is bought for her.
/// </summary>
public class GirlUpgradeVOData : ScriptableObject
{
    [SerializeField] private AudioClip[] blossomClips;
    [SerializeField] private AudioClip[] bubblesClips;
    [SerializeField] private AudioClip[] buttercupClips;

    public AudioClip GetRandomClipForGirl(PPG _girl)
    {
        AudioClip[] clips = _girl == PPG.Blossom ? blossomClips : _girl == PPG.Bubbles ? bubblesClips : buttercupClips;
        return clips[Random.Range(0, clips.Length)];
    }
}
