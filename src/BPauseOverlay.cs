/*
 * Runs a singleton pause screen. Enabling it sets timeScale to 0 and IsPaused; disabling it
 * restores timeScale 1, clears IsPaused and hides the loop burst effect. Pause activates the
 * object, refreshes the mute icons and slides both panels in with the parallax and progress map.
 * Resume slides the panels out, stops the parallax, fades the background, resets the three
 * characters and deactivates the object. Because game time is stopped while it shows, its tweens
 * and the flag animation run on unscaled time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class BPauseOverlay : BBaseOverlay
{
	public static BPauseOverlay Instance { get; private set; }

	[SerializeField] private RectTransform rightPanel;
	[SerializeField] private RectTransform leftPanel;

	[SerializeField] private Button musicButton;
	[SerializeField] private Button sfxButton;

	[SerializeField] private Sprite enabledMusic;
	[SerializeField] private Sprite enabledSfx;
	[SerializeField] private Sprite disabledMusic;
	[SerializeField] private Sprite disabledSfx;

	[SerializeField] private Transform globe;
	[SerializeField] private Transform tick;
	[SerializeField] private Transform flag;
	[SerializeField] private GameObject blossom;
	[SerializeField] private GameObject bubbles;
	[SerializeField] private GameObject buttercup;

	[SerializeField] private TextMeshProUGUI loopMultiplier;

	[SerializeField] private GameObject loopBurstPfx;

	private const float bgFadeTime = 0.2f;
	private const float panelSlideTime = 0.5f;

	private float rightPanelOffScreenAnchor;
	private float rightPanelOnScreenAnchor;

	private float leftPanelOffScreenAnchor;
	private float leftPanelOnScreenAnchor;

	private BOverlayParallax parallax;

	private tk2dSpriteAnimator flagAnim;

	private Vector3 blossomOGPosition;
	private Vector3 bubblesOGPosition;
	private Vector3 buttercupOGPosition;

	public static bool IsPaused { get; private set; }
	
	protected override void Awake(){
		base.Awake();
		Instance = this;

		parallax = GetComponentInChildren<BOverlayParallax>();

		rightPanelOnScreenAnchor = rightPanel.anchoredPosition.x;
		leftPanelOnScreenAnchor = leftPanel.anchoredPosition.x;

		// On-screen anchors come from the authored layout. Off-screen, the right panel sits 1.9
		// widths to the right and the left panel two widths to the left, so a 400-wide right panel
		// parks at x 760.
		rightPanelOffScreenAnchor = rightPanel.rect.width * 1.9f;
		leftPanelOffScreenAnchor = -leftPanel.rect.width * 2f;
	}

	protected override void Start(){
		base.Start();
		createAllTicks(this.tick);

		flagAnim = flag.GetComponentInChildren<tk2dSpriteAnimator>();

		// The object starts hidden; Awake has already captured the panel anchors.
		gameObject.SetActive(false);

		// These saved positions let animateOut undo any motion applied to the three characters.
		blossomOGPosition = blossom.transform.localPosition;
		bubblesOGPosition = bubbles.transform.localPosition;
		buttercupOGPosition = buttercup.transform.localPosition;
	}

	protected override void OnEnable(){
		base.OnEnable();

		Time.timeScale = 0f;
		IsPaused = true;
	}

	private void OnDisable(){
		// try and combat crash on android when the game's destroys render textures
		GC.Collect();
		loopBurstPfx.SetActive(false);
		// Because time is restored here, every path that deactivates the overlay also unpauses the
		// game.
		Time.timeScale = 1f;
		IsPaused = false;
	}

	private void OnDestroy()
    {
        Instance = null;
    }

	private void LateUpdate(){
        // The flag animator is stepped by hand with unscaled time, because scaled delta time is
        // zero while paused.
        flagAnim.UpdateAnimation(Time.unscaledDeltaTime);
	}

	public void LaunchDebug()
    {
        BDebugOverlay.LaunchDebug(true);
	}

	public void Pause(){
		gameObject.SetActive(true);

		this.updateSoundButtonForState(musicButton, BAudioManager.MusicMuted ? this.disabledMusic : this.enabledMusic);
		this.updateSoundButtonForState(sfxButton, BAudioManager.SfxMuted ? this.disabledSfx : this.enabledSfx);

		BAudioManager.Instance.AdjustMusicVolume(bgFadeTime, tweenTime, 0);
		BAudioManager.Instance.AdjustMusicVolume(bgFadeTime, tweenTime, 1);

		animateIn();
	}

	public void Resume(){
		// Resume applies the same two volume adjustments as Pause, but with 2.5 times the fade
		// time, which is 0.5s.
		BAudioManager.Instance.AdjustMusicVolume(bgFadeTime * 2.5f, tweenTime, 0);
		BAudioManager.Instance.AdjustMusicVolume(bgFadeTime * 2.5f, tweenTime, 1);

		animateOut();
	}

	public void Restart(){
		// The restart happens only if the user confirms; cancelling passes no callback.
		BGenericConfirmOverlay.SpawnConfirm("Restart?", "Are you sure you want to restart? Your current score will be lost.", "Restart", GoToGameplay, null);
	}

	public void Quit(){
		BGenericConfirmOverlay.SpawnConfirm("Exit to Upgrades?", "Are you sure you want to quit to Upgrades? Your current score will be lost.", "Exit", GoToUpgrade, null);
	}

	public void ToggleMusicMute(){
		BAudioManager.Instance.ToggleMuteSound(AudioType.Music);
		this.updateSoundButtonForState(musicButton, BAudioManager.MusicMuted ? this.disabledMusic : this.enabledMusic);
	}
	public void ToggleSfxMute(){
		BAudioManager.Instance.ToggleMuteSound(AudioType.Sfx);
		this.updateSoundButtonForState(sfxButton, BAudioManager.SfxMuted ? this.disabledSfx : this.enabledSfx);
	}

	private void updateSoundButtonForState(Button _button, Sprite _src){
		for(int i = 0; i < _button.transform.childCount; ++i){
			GameObject go = _button.transform.GetChild(i).gameObject;
			Image image = go.GetComponent<Image>();
			image.sprite = _src;
		}
	}

	private void animateIn(){
		// Kill(true) snaps the background to clear, so the fade always starts from transparent.
		bg.DOColor(Color.clear, 0.1f).Kill(true);
		bg.DOColor(bgColor, bgFadeTime).SetEase(Ease.Linear).SetUpdate(true);

		parallax.StartMotion(bgFadeTime);

		// The right panel starts after 0.2s and the left after 0.325s. The progress map gets a
		// 0.825s delay, the moment the left panel lands.
		animatePanelFromTo(rightPanel, rightPanelOffScreenAnchor, rightPanelOnScreenAnchor, Ease.OutBack, bgFadeTime);
		animatePanelFromTo(leftPanel, leftPanelOffScreenAnchor, leftPanelOnScreenAnchor, Ease.OutBack, 0.325f);

		setGlobalProgressMap(this.globe, this.flag, this.blossom, this.bubbles, this.buttercup, this.loopMultiplier, this.loopBurstPfx, panelSlideTime + 0.325f);
	}
	private void animateOut(){
		// The exit reverses the order: the left panel leaves first and the right follows 0.125s
		// later.
		animatePanelFromTo(leftPanel, leftPanelOnScreenAnchor, leftPanelOffScreenAnchor, Ease.InBack, 0f);
		animatePanelFromTo(rightPanel, rightPanelOnScreenAnchor, rightPanelOffScreenAnchor, Ease.InBack, 0.125f);

		// The parallax fade and tick cleanup wait 0.5s of real time for the panel slide to finish.
		BCoroutine.WaitAndPerformRealtime(() => { parallax.StopMotion(bgFadeTime); cleanUpTicks(); }, panelSlideTime);

		bg.DOColor(bgColor, 0.1f).Kill(true);
		// The background fade starts at 0.625s, once the right panel (0.125 + 0.5) has left. On
		// completion it kills the characters' tweens, restores their saved positions and
		// deactivates the object, which triggers OnDisable.
		bg.DOColor(Color.clear, bgFadeTime).SetEase(Ease.Linear).SetUpdate(true).SetDelay(0.625f).OnComplete(()=>{
			blossom.transform.DOKill();
			blossom.transform.localPosition = blossomOGPosition;

			bubbles.transform.DOKill();
			bubbles.transform.localPosition = bubblesOGPosition;

			buttercup.transform.DOKill();
			buttercup.transform.localPosition = buttercupOGPosition;

			gameObject.SetActive(false);
		});
	}

    void animatePanelFromTo(RectTransform _panel, float _from, float _to, Ease _type, float _delay)
    {
        // Kill(true) completes a move to _from at once, snapping the panel to its start before the
        // eased slide.
        _panel.DOAnchorPosX(_from, panelSlideTime).Kill(true);
        _panel.DOAnchorPosX(_to, panelSlideTime).SetEase(_type).SetDelay(_delay).SetUpdate(true);
	}
	
	protected override void onEscape(){
        BBaseOverlay[] overlays = FindObjectsOfType<BBaseOverlay>();

        // Escape resumes only when this is the only overlay found; otherwise it only calls
        // setCanCallEscapeTrue and the pause stays open.
        if(overlays.Length == 1 && overlays[0] == this)
		{
		    Resume();
        }
        else
        {
            setCanCallEscapeTrue();
        }
	}
}
