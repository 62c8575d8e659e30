using UnityEngine;

/// <summary>
/// Sounds of moving around the world.
/// </summary>
public class NavEnvSoundEffectsData : ScriptableObject
{
    public AudioClip EnterSecretRoomSound;
}
