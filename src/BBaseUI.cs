using UnityEngine;

/// <summary>
/// A piece of the upgrade screen.
/// </summary>
public class BBaseUI : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected void PlayButtonForwardSound()
    {
    }
}
