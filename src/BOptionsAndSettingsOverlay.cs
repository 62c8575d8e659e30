/*
 * Runs a singleton options screen with a settings sub-page that slides in over it. Awake registers
 * Instance, sets the mute icons and hides the object; LaunchOptionsOverlay turns it back on.
 * OnEnable then parks both pages off to the right, fades in the background, starts the parallax
 * once that fade ends, and slides the options page in. Most button handlers do nothing while
 * allowedToClick is false, which is cleared during page slides and restored when a slide
 * completes. Closing saves, slides the page out, fades the background and deactivates the object;
 * escape closes whichever page is showing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using VoxelBusters.NativePlugins;

public class BOptionsAndSettingsOverlay : BBaseOverlay
{
	private static Ease panelMotionTween = Ease.InOutBack;

	public static BOptionsAndSettingsOverlay Instance { get; private set; }

	public BTitleOverlay TitleOverlay;

	[SerializeField] private RectTransform optionsOverlay;
	[SerializeField] private RectTransform settingsOverlay;
	[SerializeField] private RectTransform settingsButton;
	[SerializeField] private RectTransform rateUsButton;
	[SerializeField] private RectTransform achievementButton;
	[SerializeField] private RectTransform leaderboardButton;
	[SerializeField] private RectTransform creditsButton;

	[SerializeField] private Button musicButton;
	[SerializeField] private Button sfxButton;

	[SerializeField] private Sprite enabledMusic;
	[SerializeField] private Sprite enabledSfx;
	[SerializeField] private Sprite disabledMusic;
	[SerializeField] private Sprite disabledSfx;
	
    [SerializeField] TextMeshProUGUI[] notificationTexts;

	private CanvasScaler canvasScaler;

	private BOverlayParallax parallax;

	private bool inSettings;

	/// <summary>
	/// Returns null if no instance has woken yet; otherwise it activates the instance, which runs
	/// OnEnable and its slide-in.
	/// </summary>
	public static BOptionsAndSettingsOverlay LaunchOptionsOverlay()
    {
        if(Instance != null)
        {
            if(!Instance.gameObject.activeSelf)
            {
                Instance.gameObject.SetActive(true);
            }
        }

        return Instance;
    }

	protected override void Awake(){
		Instance = this;

		base.Awake();
		// Clicks stay blocked until the entry slide in OnEnable finishes.
		allowedToClick = false;

		canvasScaler = GetComponent<CanvasScaler>();

		parallax = GetComponentInChildren<BOverlayParallax>();

		this.updateSoundButtonForState(musicButton, BAudioManager.MusicMuted ? this.disabledMusic : this.enabledMusic);
		this.updateSoundButtonForState(sfxButton, BAudioManager.SfxMuted ? this.disabledSfx : this.enabledSfx);

		// Deactivating right after setup keeps the overlay hidden until LaunchOptionsOverlay turns
		// it on.
		Instance.gameObject.SetActive(false);
	}

	protected override void Start(){
		base.Start();

		// Completing a zero-length fade at once makes the background start transparent.
		bg.DOFade(0f, 1f).Kill(true);

		setOverlaysToBaseLocation();

		// On Android the two service buttons are destroyed and the buttons below them are moved
		// up.
		if(Application.platform == RuntimePlatform.Android){
			// Move buttons up if on Android (no game center)

			// Move settings button up to ach row
			Vector3 v = settingsButton.localPosition;
			// Averaging the two heights puts the button halfway between its own row and the
			// achievement row; for example, -200 and 0 give -100.
			v.y = (v.y + achievementButton.localPosition.y) * 0.5f;
			settingsButton.localPosition = v;

			// Move rate us up to lb row
			v = rateUsButton.localPosition;
			v.y = (v.y + leaderboardButton.localPosition.y) * 0.5f;
			rateUsButton.localPosition = v;

			// Move credits up to ach row
			v = creditsButton.localPosition;
			v.y = (v.y + achievementButton.localPosition.y) * 0.5f;
			creditsButton.localPosition = v;

			// Destroy game center buttons
			Destroy(achievementButton.gameObject);
			Destroy(leaderboardButton.gameObject);
		}
	}

	protected override void OnEnable(){
		base.OnEnable();

		// Every enable starts on the options page, with both pages off to the right.
		inSettings = false;

		setOverlaysToBaseLocation();

		updateNotificationText();

		this.allowedToClick = false;
		// The parallax starts only after the background fade ends; SetUpdate(true) runs the tween
		// on unscaled time.
		this.bg.DOColor(this.bgColor, this.tweenTime).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() => {
			this.parallax.StartMotion(0.15f);
		});

		// The slide starts after 0.06s and re-enables clicks once the page lands at x 0.
		tweenEntireOverlay(optionsOverlay, 0f, 0.06f, setAllowedToClickTrue);
	}
	private void OnDestroy()
    {
        Instance = null;
    }

	public void OnSettings(){
		if(this.allowedToClick){
			this.allowedToClick = false;

			inSettings = true;
			// The options page slides one reference width to the left while the settings page
			// slides into view from the right; only the options slide restores clicks.
			tweenEntireOverlay(optionsOverlay, -canvasScaler.referenceResolution.x, 0f, setAllowedToClickTrue);
			tweenEntireOverlay(settingsOverlay, 0f, 0f);
		}
	}
	public void OnRateUs(){
		if(this.allowedToClick){
			string url = "https://itunes.apple.com/us/app/ready-set-monsters-the-powerpuff-girls/idYOUR_APP_ID?ls=1&mt=8";
			// The installer package name decides which of the two Android store links is opened.
			if(Application.installerName == "com.amazon.venezia")
				url = "http://www.amazon.com/gp/mas/dl/android?p=com.example.ppgbliss";
			else
				url = "https://play.google.com/store/apps/details?id=com.example.ppgbliss";
			Application.OpenURL(url);
		}
	}

	public void OnCheevos(){
		if(this.allowedToClick){
			// The achievements UI opens only for an authenticated local user; otherwise the tap is
			// ignored. The callback treats an empty error as a normal close and logs only when SDK
			// logs are not hidden.
			if(NPBinding.GameServices.LocalUser.IsAuthenticated){
				NPBinding.GameServices.ShowAchievementsUI((string _error) =>
				{
					if(!BDebugOverlay.HideSDKLogs && string.IsNullOrEmpty(_error)){
						Debug.Log(@"Closed achievement UI.");
					} else if(!BDebugOverlay.HideSDKLogs){
						Debug.Log(string.Format(@"Error= {0}.", _error));
					}
				});
			}
		}
	}
	public void OnLeaderboards(){
		if(this.allowedToClick){
			if(NPBinding.GameServices.LocalUser.IsAuthenticated){
				// Shows the high-score leaderboard with the all-time scope, with the same
				// authentication check and logging as the achievements UI.
				NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(GameCenterConstants.LB_HIGH_SCORES, eLeaderboardTimeScope.ALL_TIME, (string _error) =>
				{
					if(!BDebugOverlay.HideSDKLogs && string.IsNullOrEmpty(_error)){
						Debug.Log(@"Closed leaderboard UI.");
					} else if(!BDebugOverlay.HideSDKLogs){
						Debug.Log(string.Format(@"Error= {0}.", _error));
					}
				});
			}
		}
	}

	public void OnCredits(){
		this.goToScene("Credits");
	}

	public void OnTermsOfUse()
    {
        // Both legal links need the TitleOverlay reference; without it the taps are ignored.
        if (allowedToClick && TitleOverlay != null)
        {
            TitleOverlay.OpenTermsOfUse();
        }
    }

    public void OnPrivacyPolicy()
    {
        if (allowedToClick && TitleOverlay != null)
        {
            TitleOverlay.OpenPrivacyPolicy();
        }
    }

	public void OnCloseOptions(){
		if(this.allowedToClick){
			this.allowedToClick = false;

			// Saving before the slide-out keeps changes made on either page.
			SaveLoadManager.Save();

			// The page exits to the right, where OnEnable parks it, so the next launch slides in
			// from the same side.
			tweenEntireOverlay(optionsOverlay, canvasScaler.referenceResolution.x, 0f);

			this.parallax.StopMotion(this.tweenTime);
			// After a 0.15s delay the background fades out; on completion clicks are unlocked
			// before deactivation, and OnEnable clears the flag again on the next launch.
			this.bg.DOFade(0f, this.tweenTime).SetEase(Ease.Linear).SetDelay(0.15f).SetUpdate(true).OnComplete(() => {
				setAllowedToClickTrue();
				
                Instance.gameObject.SetActive(false);
			});
		}
	}

	public void OnDebug()
    {
        BDebugOverlay.LaunchDebug(false);
	}

	public void OnToggleMusicMute(){
		if(this.allowedToClick){
			BAudioManager.Instance.ToggleMuteSound(AudioType.Music);
			// The icon is chosen from the muted state read after toggling, so it shows the new
			// state.
			this.updateSoundButtonForState(musicButton, BAudioManager.MusicMuted ? this.disabledMusic : this.enabledMusic);
		}
	}
	public void OnToggleSfxMute(){
		if(this.allowedToClick){
			BAudioManager.Instance.ToggleMuteSound(AudioType.Sfx);
			this.updateSoundButtonForState(sfxButton, BAudioManager.SfxMuted ? this.disabledSfx : this.enabledSfx);
		}
	}

	public void OnResetData(){
		if(this.allowedToClick){
			// Default values are saved only if the user confirms; cancelling passes no callback.
			BGenericConfirmOverlay.SpawnConfirm("Reset Data", "Are you sure you want to reset? All save data will be lost.", "Reset", ()=>{
				SaveLoadManager.SaveDefaultValues();
			}, null);
		}
	}

    public void OnNotifications()
    {
        if(allowedToClick)
        {
            // XOR with true flips the setting each time.
            GameNotifications.AllowNotifications ^= true;
            updateNotificationText();
        }
    }
	
	public void OnCloseSettings(){
		if(this.allowedToClick){
			this.allowedToClick = false;

			inSettings = false;

			SaveLoadManager.Save();

			// This reverses OnSettings: the options page returns to x 0 and unlocks clicks, and
			// the settings page slides back off to the right.
			tweenEntireOverlay(optionsOverlay, 0f, 0f, setAllowedToClickTrue);
			tweenEntireOverlay(settingsOverlay, canvasScaler.referenceResolution.x, 0f);
		}
	}

	private void setOverlaysToBaseLocation(){
		// Both pages go one reference width to the right, for example x 1920 with a 1920-wide
		// reference, which is off screen.
		this.optionsOverlay.localPosition = Vector2.right * this.canvasScaler.referenceResolution.x;
		this.settingsOverlay.localPosition = Vector2.right * this.canvasScaler.referenceResolution.x;
	}

	private void updateSoundButtonForState(Button _button, Sprite _src){
		// Every child of the button gets the sprite, so each child needs an Image component.
		for(int i = 0; i < _button.transform.childCount; ++i){
			GameObject go = _button.transform.GetChild(i).gameObject;
			Image image = go.GetComponent<Image>();
			image.sprite = _src;
		}
	}

	/// <summary>
	/// Every page slide takes 0.5s of unscaled time with the InOutBack ease; _onComplete is optional.
	/// </summary>
	static void tweenEntireOverlay(Transform _overlay, float _to, float _delay = 0f, System.Action _onComplete = null){
		_overlay.DOLocalMoveX(_to, .5f).SetDelay(_delay).SetEase(panelMotionTween).SetUpdate(true).OnComplete(() => {
			if(_onComplete != null)
				_onComplete();
		});
	}

    void updateNotificationText()
    {
        // The same label is written to every element in notificationTexts.
        var text = string.Format("Notification: {0}", GameNotifications.AllowNotifications ? "On" : "Off");
        for (int i = 0; i < notificationTexts.Length; i++)
        {
            notificationTexts[i].text = text;
        }
    }
	
	protected override void onEscape(){
		// From settings, escape only steps back to the options page and then calls
		// setCanCallEscapeTrue; from the options page it closes the whole overlay.
		if(inSettings){
			OnCloseSettings();
			setCanCallEscapeTrue();
		} else
			OnCloseOptions();
	}
}
