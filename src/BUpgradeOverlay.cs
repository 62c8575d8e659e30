using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The upgrade screen: its tabs and the look of its shop buttons.
/// </summary>
public class BUpgradeOverlay : BBaseOverlay
{
    /// <summary>
    /// In UpgradeTab's order after None.
    /// </summary>
    [SerializeField] private Button[] tabButtons;
    [SerializeField] private GameObject[] tabPages;

    protected override void Start()
    {
        base.Start();
        for (int i = 0; i < tabButtons.Length; i++)
        {
            UpgradeTab tab = Utilities.GetEnum<UpgradeTab>(i + 1);
            tabButtons[i].onClick.AddListener(() => selectTab(tab));
        }
        selectTab(UpgradeTab.DRAREBEXStats);
    }

    /// <summary>
    /// Locked is grey; _tint colours an owned button. _equippedPfx, if given, moves onto the
    /// equipped button and leaves one shown unequipped.
    /// </summary>
    public static void UpdateButtonAppearance(bool _unlocked, bool _equipped, GameObject _button, GameObject _equippedPfx, bool _animate = true, Color32? _tint = null)
    {
        Image image = _button.GetComponent<Image>();
        Color color = _unlocked ? (_tint ?? Color.white) : new Color(0.4f, 0.4f, 0.4f);
        image.DOKill();
        if (_animate)
        {
            image.DOColor(color, 0.2f);
        }
        else
        {
            image.color = color;
        }

        if (_equippedPfx != null && (_equipped || _equippedPfx.transform.parent == _button.transform))
        {
            _equippedPfx.transform.SetParent(_button.transform, false);
            _equippedPfx.transform.localPosition = Vector3.zero;
            _equippedPfx.SetActive(_equipped);
        }
    }

    private void selectTab(UpgradeTab _tab)
    {
        for (int i = 0; i < tabPages.Length; i++)
        {
            tabPages[i].SetActive(i + 1 == (int)_tab);
        }
        gameObject.BroadcastMessage("OnTabChanged", _tab);
    }
}
