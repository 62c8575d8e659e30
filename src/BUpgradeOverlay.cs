using UnityEngine;

/// <summary>
/// The upgrade screen: its tabs and the look of its shop buttons.
/// </summary>
public class BUpgradeOverlay : BBaseOverlay
{
    /// <summary>
    /// Shows a shop button as owned or not and equipped or not; _equippedPfx, if given, moves onto
    /// the equipped button. _tint colours an owned button.
    /// </summary>
    public static void UpdateButtonAppearance(bool _unlocked, bool _equipped, GameObject _button, GameObject _equippedPfx, bool _animate = true, Color32? _tint = null)
    {
    }

    /// <summary>
    /// Tells everything under the overlay of the new tab through the OnTabChanged message.
    /// </summary>
    public void SelectTab(UpgradeTab _tab)
    {
        gameObject.BroadcastMessage("OnTabChanged", _tab);
    }
}
