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
        BScreenFade.FadeToScene(_scene, false);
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
    /// Places copies of _tick on the globe of the pause map.
    /// </summary>
    protected void createAllTicks(Transform _tick)
    {
    }

    /// <summary>
    /// Shows the player's progress on the globe after _delay: the flag at the progress, the
    /// unlocked girls, and the loop count.
    /// </summary>
    protected void setGlobalProgressMap(Transform _globe, Transform _flag, GameObject _blossom, GameObject _bubbles, GameObject _buttercup, TextMeshProUGUI _loopMultiplier, GameObject _loopBurstPfx, float _delay)
    {
    }

    protected void cleanUpTicks()
    {
    }
}
