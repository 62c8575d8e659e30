using UnityEngine;

/// <summary>
/// A piece of the upgrade screen.
/// </summary>
public class BBaseUI : MonoBehaviour
{
    [SerializeField]
    private AudioClip buttonForwardSound;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected void PlayButtonForwardSound()
    {
        BAudioManager.Instance.CreateAndPlayAudio(buttonForwardSound);
    }
}
