using UnityEngine;

/// <summary>
/// The battle controls: a touch on the right half attacks (hold to charge), on the left half
/// blocks while held. Also the battle's UI: stamina bar, portrait, pause button and the health
/// change popups.
/// </summary>
public class BPlayerInput : MonoBehaviour
{
    [SerializeField] private GameObject battleUI;
    [SerializeField] private GameObject hud;
    [SerializeField] private GameObject attackButton;
    [SerializeField] private GameObject blockButton;
    [SerializeField] private Transform staminaBar;
    [SerializeField] private Transform portrait;
    [SerializeField] private BHealthChangePopup popupPrefab;

    private ObjectPool popups;
    private bool blockTouch;

    public static BPlayerInput Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        popups = new ObjectPool(popupPrefab.gameObject, transform);
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Any touch answers the tutorial's prompts, in battle or not.
    /// </summary>
    private void Update()
    {
        bool battle = BattleManager.InBattle;
        if (battleUI.activeSelf != battle)
            SwitchToBattleUI(battle);
        if (BPauseOverlay.IsPaused)
            return;
        BTutorialManager tutorial = BTutorialManager.Instance;
        BPlayerAgent player = BattleManager.PlayerPartyLead;
        foreach (Touch touch in Input.touches)
        {
            bool right = touch.position.x >= Screen.width / 2f;
            if (touch.phase == TouchPhase.Began)
            {
                tutorial.InputPressed = true;
                blockTouch = battle && !right;
                if (battle && right && !tutorial.ForceDisableAttack)
                    player.OnAttackDown();
                tutorial.BlockInputIsDown |= blockTouch && !tutorial.ForceDisableBlock;
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (battle && (right || !blockTouch))
                    player.OnAttackUp();
                blockTouch = false;
            }
        }
        if (!blockTouch && !tutorial.ForceKeepBlockButtonHeldDown)
            OnBlockReleased();
        if (battle)
            player.SetBlock(tutorial.BlockInputIsDown);
    }

    /// <summary>
    /// Where the stamina bar is, for the tutorial's pointing hand.
    /// </summary>
    public Vector3 StaminaBarPosition()
    {
        return staminaBar.position;
    }

    /// <summary>
    /// Where the girl's portrait is, for the tutorial's pointing hand.
    /// </summary>
    public Vector3 CharacterSwapPosition()
    {
        return portrait.position;
    }

    public void EnableAttackButton()
    {
        attackButton.SetActive(true);
    }

    public void EnableBlockButton()
    {
        blockButton.SetActive(true);
    }

    public void SwitchToBattleUI(bool _battle)
    {
        battleUI.SetActive(_battle);
    }

    public void SwitchToSuperUI()
    {
        hud.SetActive(false);
    }

    public void SwitchFromSuperUI()
    {
        hud.SetActive(true);
    }

    public void OnBlockReleased()
    {
        BTutorialManager.Instance.BlockInputIsDown = false;
    }

    public void SetStaminaFill(float _fill)
    {
        staminaBar.localScale = new Vector3(_fill, 1f, 1f);
    }

    public void ShowHealthChange(float _change, Vector3 _location, bool _critical)
    {
        BHealthChangePopup popup = popups.Get().GetComponent<BHealthChangePopup>();
        popup.PoolHandle = popups;
        popup.Show(_change, _location, _critical);
    }

    public void Pause()
    {
        if (BTutorialManager.AllowedToPause)
            BPauseOverlay.Instance.Pause();
    }

    public void OpenGirlSelect()
    {
        BGirlSelectOverlay.Open();
    }
}
