using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen overlay over a tinted background. Escape (Android's back) calls onEscape once,
/// until the overlay re-arms it with setCanCallEscapeTrue or is enabled again.
/// </summary>
public class BBaseOverlay : MonoBehaviour
{
    [SerializeField]
    protected Image bg;

    [SerializeField]
    protected Color bgColor;

    [SerializeField]
    protected float tweenTime;

    protected bool allowedToClick;

    private bool canCallEscape;

    private readonly List<Transform> ticks = new List<Transform>();

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnEnable()
    {
        canCallEscape = true;
    }

    private void Update()
    {
        if (canCallEscape && Input.GetKeyDown(KeyCode.Escape))
        {
            canCallEscape = false;
            onEscape();
        }
    }

    protected virtual void onEscape()
    {
    }

    protected void setCanCallEscapeTrue()
    {
        canCallEscape = true;
    }

    protected void setAllowedToClickTrue()
    {
        allowedToClick = true;
    }

    protected void goToScene(string _scene)
    {
        BScreenFade.FadeToScene(_scene, true);
    }

    public void GoToGameplay()
    {
        goToScene("Gameplay");
    }

    public void GoToUpgrade()
    {
        goToScene("Upgrades");
    }

    /// <summary>
    /// Places _tick and copies of it on the globe, one for each narrative objective, hidden.
    /// </summary>
    protected void createAllTicks(Transform _tick)
    {
        for (uint room = EnvironmentManager.RoomsPerEnvironment - 1; room < EnvironmentManager.RoomsPerLoop; room += EnvironmentManager.RoomsPerEnvironment)
        {
            Transform tick = ticks.Count == 0 ? _tick : Instantiate(_tick, _tick.parent);
            placeOnGlobe(tick, room);
            tick.localScale = Vector3.zero;
            ticks.Add(tick);
        }
    }

    /// <summary>
    /// Shows the flag at the player's progress, the unlocked girls and the loop count; after
    /// _delay the ticks pop in, the girls bob and, past the first loop, the burst plays.
    /// </summary>
    protected void setGlobalProgressMap(Transform _globe, Transform _flag, GameObject _blossom, GameObject _bubbles, GameObject _buttercup, TextMeshProUGUI _loopMultiplier, GameObject _loopBurstPfx, float _delay)
    {
        placeOnGlobe(_flag, PlayerManager.GlobalProgress);

        GameObject[] girls = { _blossom, _bubbles, _buttercup };
        for (int i = 0; i < girls.Length; i++)
        {
            girls[i].SetActive(PlayerManager.IsGirlUnlocked((PPG)(i + 1)));
            girls[i].transform.DOLocalMoveY(10f, 0.5f).SetRelative().SetLoops(-1, LoopType.Yoyo).SetDelay(_delay + 0.1f * i).SetUpdate(true);
        }

        for (int i = 0; i < ticks.Count; i++)
        {
            ticks[i].DOScale(1f, 0.25f).SetEase(Ease.OutBack).SetDelay(_delay + 0.1f * i).SetUpdate(true);
        }

        ulong loops = PlayerManager.GlobalProgressUnclamped / EnvironmentManager.RoomsPerLoop;
        _loopMultiplier.text = "x" + (loops + 1);
        if (loops > 0)
        {
            BCoroutine.WaitAndPerformRealtime(() => _loopBurstPfx.SetActive(true), _delay);
        }
    }

    protected void cleanUpTicks()
    {
        foreach (Transform tick in ticks)
        {
            tick.DOKill();
            tick.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Rooms go clockwise from the top of the globe, a whole loop around it.
    /// </summary>
    private static void placeOnGlobe(Transform _item, float _room)
    {
        float angle = 2f * Mathf.PI * _room / EnvironmentManager.RoomsPerLoop;
        float radius = _item.localPosition.magnitude;
        _item.localPosition = new Vector3(Mathf.Sin(angle) * radius, Mathf.Cos(angle) * radius, 0f);
        _item.localRotation = Quaternion.Euler(0f, 0f, -angle * 180f / Mathf.PI);
    }
}
