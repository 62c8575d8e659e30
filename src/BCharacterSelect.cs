using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps track of the currently selected girl and updates UI pieces based on that selection.
/// Makes use of the stats from the CurrentGirl field in BCharacterSelect.cs
/// </summary>
public class BCharacterSelect : BBaseUI
{
    private const float tweenTime = 0.5f;

    [SerializeField]
    private BUpgradeScrollRect scroller;

    [SerializeField]
    private Button[] navButtons;

    [SerializeField]
    private GameObject updateSection;

    [SerializeField]
    private TextMeshProUGUI nameTag;

    [SerializeField]
    private Image[] drarebexImages;

    [SerializeField]
    private Image[] fmImages;

    [SerializeField]
    private Image saImage;

    private int drarebexIndex;

    private int fmIndex;

    private Image current;

    private bool allowedToSwitch;

    private Dictionary<Image, float> originalPositions;

    private UpgradeTab currentTab;

    private LinkedList<Tweener> activeTweens = new LinkedList<Tweener>();

    /// <summary>
    /// The current active girl being focused on in the upgrade menu.
    /// </summary>
    public static DRAREBEX CurrentGirl { get; private set; }

    /// <summary>
    /// The STATIC stats for the current girl being focused on in the upgrade menu.
    /// </summary>
    public static BaseStats CurrentBaseStat { get; private set; }

    /// <summary>
    /// The DYNAMIC stats for the current girl being focused on in the upgrade menu.
    /// </summary>
    public static AcquiredStats CurrentAcquiredStat { get; private set; }

    protected override void Awake()
    {
        base.Awake();

        // Stores each image's starting local X so every slide can return to the same position; the
        // capacity covers both arrays plus the special attack image.
        this.originalPositions = new Dictionary<Image, float>(drarebexImages.Length + fmImages.Length + 1);
        foreach (Image image in this.drarebexImages)
        {
            this.originalPositions.Add(image, image.transform.localPosition.x);
        }
        foreach (Image image in this.fmImages)
        {
            // An image may appear in both arrays, so it is only added once, otherwise Add would
            // throw.
            if (!this.originalPositions.ContainsKey(image))
            {
                this.originalPositions.Add(image, image.transform.localPosition.x);
            }
        }
        this.originalPositions.Add(this.saImage, this.saImage.transform.localPosition.x);
        this.currentTab = UpgradeTab.None;

        // None is treated like Blossom, so a new save starts at index 0; any other value throws.
        switch (PlayerManager.GetActiveGirl())
        {
            case DRAREBEX.None:
            case DRAREBEX.Blossom:
                drarebexIndex = 0;
                break;
            case DRAREBEX.Bubbles:
                drarebexIndex = 1;
                break;
            case DRAREBEX.Buttercup:
                drarebexIndex = 2;
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        fmIndex = 0;
        setNavButtonsActiveStat(true);
        allowedToSwitch = true;
    }

    public void MoveRight()
    {
        // Switching only works on the girl stats tab and while the scroller is at rest.
        if (!scroller.InMotion && currentTab == UpgradeTab.DRAREBEXStats)
        {
            PlayButtonForwardSound();

            updateDRAREBEXIndex(1);
        }
    }

    public void MoveLeft()
    {
        if (!scroller.InMotion && currentTab == UpgradeTab.DRAREBEXStats)
        {
            PlayButtonForwardSound();

            updateDRAREBEXIndex(-1);
        }
    }

    /// <summary>
    /// Each tab slides in its own image. Only the stats tab sets an active girl, because passing -1
    /// maps to None, which is never unlocked.
    /// </summary>
    private void OnTabChanged(UpgradeTab _tab)
    {
        if (currentTab != _tab)
        {
            switch (_tab)
            {
                case UpgradeTab.DRAREBEXStats:
                    phaseOutToNext(this.drarebexImages[drarebexIndex], 1);
                    updateActiveDRAREBEX(drarebexIndex);
                    setNavButtonsActiveStat(true);
                    nameTag.gameObject.SetActive(true);
                    break;
                case UpgradeTab.FriendlyMonsters:
                    phaseOutToNext(this.fmImages[fmIndex], 1);
                    updateActiveDRAREBEX(-1);
                    setNavButtonsActiveStat(false);
                    nameTag.gameObject.SetActive(false);
                    break;
                case UpgradeTab.SpecialAttacks:
                    phaseOutToNext(this.saImage, 1);
                    updateActiveDRAREBEX(-1);
                    setNavButtonsActiveStat(false);
                    nameTag.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
            currentTab = _tab;
        }
    }
    
    /// <summary>
    /// Slides the current image out and the next one in. _dir 1 moves the old image to x=100 and
    /// starts the new one from x=-100.
    /// </summary>
    private void phaseOutToNext(Image _next, int _dir)
    {
        if (this.current == _next)
        {
            return;
        }

        // Tweens still running are finished right away with Kill(true), so a fast switch never
        // leaves an image half-faded or offset.
        foreach (Tweener tween in this.activeTweens)
        {
            tween.Kill(true);
        }
        this.activeTweens.Clear();

        if (this.current != null)
        {
            float currOrigX = this.originalPositions[this.current];
            this.activeTweens.AddLast(this.current.DOFade(0, tweenTime)).Value.SetEase(Ease.InQuad);
            // The start position is snapped at once by completing a new tween on the spot before
            // the real slide is queued.
            this.current.transform.DOLocalMoveX(currOrigX, tweenTime).Kill(true);
            this.activeTweens.AddLast(this.current.transform.DOLocalMoveX(_dir * 100, tweenTime));
        }

        // Switching is blocked until the incoming slide finishes, which stops overlapping
        // transitions.
        this.allowedToSwitch = false;

        // The new image starts 0.2 s after the old one so it overlaps the fade-out instead of
        // appearing at the same moment.
        this.activeTweens.AddLast(_next.DOFade(1, tweenTime).SetEase(Ease.OutQuad)).Value.SetDelay(0.2f);
        float origX = this.originalPositions[_next];
        _next.transform.DOLocalMoveX(-1 * _dir * 100, tweenTime).Kill(true);
        this.activeTweens.AddLast(_next.transform.DOLocalMoveX(origX, tweenTime).SetEase(Ease.OutQuad)).Value.SetDelay(0.2f).OnComplete(() =>
        {
            this.allowedToSwitch = true;
        });

        this.current = _next;
    }

    /// <summary>
    /// Switches the index of the currently displayed drarebex depending on the direction specified (_dir), ensuring no out of bound issues arise.
    /// </summary>
    /// <param name="_dir">Change the index in a certain direction</param>
    private void updateDRAREBEXIndex(int _dir)
    {
        if (!allowedToSwitch)
        {
            return;
        }

        // Any step size is reduced to one, so _dir is -1, 0 or 1.
        _dir = (int) Mathf.Sign(_dir);
        drarebexIndex += _dir;

        //Preventing index out of bounds
        //Example: Currently Index is at Blossom, then if we shift left(_dir == -1), we want to move to the last index of the array
        //0 - 1 + 3 = -1 + 3 = 2 % 3 = 2
        //Example: Currently at Buttercup(Index=2), then if we shift right(_dir == 1), we actually want to go to the first index in the array
        //2 + 1 = 3 + 3 = 6 % 3 = 0
        drarebexIndex = (drarebexIndex + drarebexImages.Length) % drarebexImages.Length;

        DRAREBEX newGirl = getGirlFromIndex(drarebexIndex);
        
        //If we didn't unlock Buttercup but our index set us to Buttercup, let's get a new index value for the next girl in the array.
        if (!PlayerManager.IsGirlUnlocked(newGirl))
        {
            updateDRAREBEXIndex(_dir);
            return;
        }
        //If we already have the girl selected, we don't want to be able to select them again.(You can't select Blossom if You're already Blossom.)
        if (newGirl == CurrentGirl)
        {
            return;
        }
        
        phaseOutToNext(this.drarebexImages[drarebexIndex], _dir);
        updateActiveDRAREBEX(drarebexIndex);
    }

    /// <summary>
    /// Switches the index of the currently displayed fm depending on the direction specified (_dir), ensuring no out of bound issues arise.
    /// </summary>
    /// <param name="_dir">Change the index in a certain direction</param>
    private void updateFMIndex(int _dir)
    {
        if (!allowedToSwitch)
        {
            return;
        }

        _dir = (int) Mathf.Sign(_dir);
        fmIndex += _dir;

        //Preventing index out of bounds
        fmIndex = (fmIndex + fmImages.Length) % fmImages.Length;

        phaseOutToNext(fmImages[fmIndex], _dir);
    }
    
    private DRAREBEX getGirlFromIndex(int _index)
    {
        switch (_index)
        {
            case 0:
                return DRAREBEX.Blossom;
            case 1:
                return DRAREBEX.Bubbles;
            case 2:
                return DRAREBEX.Buttercup;
            default:
                return DRAREBEX.None;
        }
    }

    /// <summary>
    /// Saves the active girl, updates the static stats, then tells every child of updateSection
    /// through OnNewGirlActive. Indices other than 0–2 return early, because None is not unlocked.
    /// </summary>
    private void updateActiveDRAREBEX(int _index)
    {
        DRAREBEX newGirl = getGirlFromIndex(_index);

        if (!PlayerManager.IsGirlUnlocked(newGirl))
        {
            return;
        }

        PlayerManager.SetActiveGirl(newGirl);
        SaveLoadManager.Save();

        BCharacterSelect.CurrentGirl = newGirl;

        switch (_index)
        {
            case 0:
                BCharacterSelect.CurrentBaseStat = DesignValues.Blossom.BaseStats;
                BCharacterSelect.CurrentAcquiredStat = PlayerManager.Instance.BlossomAcquiredStats;
                break;
            case 1:
                BCharacterSelect.CurrentBaseStat = DesignValues.Bubbles.BaseStats;
                BCharacterSelect.CurrentAcquiredStat = PlayerManager.Instance.BubblesAcquiredStats;
                break;
            case 2:
                BCharacterSelect.CurrentBaseStat = DesignValues.Buttercup.BaseStats;
                BCharacterSelect.CurrentAcquiredStat = PlayerManager.Instance.ButtercupAcquiredStats;
                break;
            default:
                BCharacterSelect.CurrentBaseStat = null;
                BCharacterSelect.CurrentAcquiredStat = null;
                break;
        }

        if (CurrentGirl != DRAREBEX.None)
        {
            nameTag.text = CurrentGirl.ToString();
            // Using From() fades the name in and slides it down 25 units into place.
            nameTag.DOFade(0, tweenTime).From().SetEase(Ease.OutCirc);
            nameTag.transform.DOLocalMoveY(nameTag.transform.localPosition.y + 25, tweenTime).From().SetEase(Ease.OutCirc);
        }

        updateSection.BroadcastMessage("OnNewGirlActive", CurrentGirl);
    }

    private void setNavButtonsActiveStat(bool _active)
    {
        // The arrows only appear when more than one girl is unlocked.
        _active = _active && PlayerManager.NumberofGirlUnlocked() > 1;
        for (int i = 0; i < navButtons.Length; i++)
        {
            navButtons[i].gameObject.SetActive(_active);
        }
    }
}
