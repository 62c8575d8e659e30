using UnityEngine;

/// <summary>
/// The battle controls: a touch on the right half attacks (hold to charge), on the left half
/// blocks while held.
/// </summary>
public class BPlayerInput : MonoBehaviour
{
    public static BPlayerInput Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Where the stamina bar is, for the tutorial's pointing hand.
    /// </summary>
    public Vector3 StaminaBarPosition()
    {
        return Vector3.zero;
    }

    /// <summary>
    /// Where the girl's portrait is, for the tutorial's pointing hand.
    /// </summary>
    public Vector3 CharacterSwapPosition()
    {
        return Vector3.zero;
    }

    public void EnableAttackButton()
    {
    }

    public void EnableBlockButton()
    {
    }

    public void SwitchToBattleUI(bool _battle)
    {
    }

    public void SwitchToSuperUI()
    {
    }

    public void SwitchFromSuperUI()
    {
    }

    public void OnBlockReleased()
    {
    }
}
