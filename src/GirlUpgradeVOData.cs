using UnityEngine;

/// <summary>
/// The voice lines a girl says when something is bought for her.
/// </summary>
public class GirlUpgradeVOData : ScriptableObject
{
    public AudioClip GetRandomClipForGirl(PPG _girl)
    {
        return null;
    }
}
