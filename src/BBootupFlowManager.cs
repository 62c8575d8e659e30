/*
 * Runs the startup sequence as a chain of screen fades. Each switch coroutine shows one splash,
 * records the state and fades to clear. Its wait coroutine then shows the skip button for two
 * seconds before fading to black and starting the next switch. SkipToNext reads bfState to jump
 * ahead from whichever screen is showing. The chain ends by loading the Story or banner scene, or
 * by requesting a loading ad with a five-second fallback.
 */
using System.Collections;
using UnityEngine;

public class BBootupFlowManager : MonoBehaviour
{
	private enum BootupFlowState
	{
		CNVideo,
		CFSplash,
		TMSSplash,
		AdDisclaimer,
		UpfrontSponsorship
	}

	/// <summary>
	/// Starts at CNVideo, the enum's default value. Each switch coroutine sets it before fading in,
	/// so SkipToNext acts on the splash currently showing.
	/// </summary>
	private BootupFlowState bfState;

	private const float fadeBetweenSplashesTime = 0.5f;

	private const float splashHangTime = 2f;

	/// <summary>
	/// Set by the ad's start callback. waitForBackupProgressToTitle reads it after five seconds to
	/// decide whether to leave without the ad.
	/// </summary>
	private bool loadingAdHasStarted;

	public GameObject CFSplash;

	public GameObject TMSSplash;

	public GameObject AdDisclaimer;

	public GameObject SkipButton;

	private const bool forceFreewheelOff = true;

	private void Start()
	{
		// The skip button is offered during the opening video; OnCnVidEnded starts the CF splash
		// when not skipped.
		this.SkipButton.SetActive(true);
	}

	public void OnCnVidEnded()
	{
		base.StartCoroutine(this.switchToCFSplash());
	}

	public void OnLoadingAdStarted()
	{
		this.loadingAdHasStarted = true;
	}

	/// <summary>
	/// Serves as the ad's completion callback and as the fallback. Stopping coroutines first keeps
	/// a pending fallback or wait from firing a second scene change.
	/// </summary>
	public void OnLoadingAdWatched()
	{
		base.StopAllCoroutines();
		BScreenFade.StopAllFades();
		BScreenFade.FadeToScene("Story", false);
	}

	public void SkipToNext()
	{
		// Hidden so another tap during the fade cannot queue a second transition; each wait
		// coroutine shows it again after the next splash fades in.
		this.SkipButton.SetActive(false);
		switch (this.bfState)
		{
		case BootupFlowState.CNVideo:
			// Cancels the pending two-second wait and fade so the automatic advance and the skip
			// do not both start the next splash.
			base.StopAllCoroutines();
			BScreenFade.StopAllFades();
			BScreenFade.StartFadeToBlack(fadeBetweenSplashesTime, false, delegate()
			{
				base.StartCoroutine(this.switchToCFSplash());
			}, 1f);
			break;
		case BootupFlowState.CFSplash:
			base.StopAllCoroutines();
			BScreenFade.StopAllFades();
			BScreenFade.StartFadeToBlack(fadeBetweenSplashesTime, false, delegate()
			{
				base.StartCoroutine(this.switchToTMSSplash());
			}, 1f);
			break;
		case BootupFlowState.TMSSplash:
			base.StopAllCoroutines();
			BScreenFade.StopAllFades();
			BScreenFade.StartFadeToBlack(fadeBetweenSplashesTime, false, delegate()
			{
				base.StartCoroutine(this.switchToAdSplash());
			}, 1f);
			break;
		case BootupFlowState.AdDisclaimer:
			base.StopAllCoroutines();
			BScreenFade.StopAllFades();
			// Once the agreement has been seen the sponsorship is skipped. With no network, or
			// when DFP.ShowBanner returns false, the flow goes to Story; otherwise it goes to
			// banner.
			if (BTitleOverlay.HasSeenAgreement)
			{
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					BScreenFade.FadeToScene("Story", false);
				}
				else
				{
					if (!DFP.Instance.ShowBanner())
					{
						BScreenFade.FadeToScene("Story", false);
					}
					else
					{
						BScreenFade.FadeToScene("banner", false);
					}
				}
			}
			else
			{
				BScreenFade.StartFadeToBlack(fadeBetweenSplashesTime, false, delegate()
				{
					base.StartCoroutine(this.switchToSponsorSplash());
				}, 1f);
			}
			break;
		case BootupFlowState.UpfrontSponsorship:
			base.StopAllCoroutines();
			BScreenFade.StopAllFades();
			// Skipping the sponsorship loads the banner scene directly.
			BScreenFade.FadeToScene("banner", false);
			break;
		}
	}

	private IEnumerator switchToCFSplash()
	{
		this.CFSplash.SetActive(true);
		this.bfState = BootupFlowState.CFSplash;
		BScreenFade.StartFadeToClear(fadeBetweenSplashesTime, false, delegate()
		{
			base.StartCoroutine(this.waitForCFSplash());
		}, 1f);
		// The fade's completion callback starts the wait, so the work happens on the first frame
		// and this yield only makes the method a coroutine.
		yield return null;
	}

	private IEnumerator waitForCFSplash()
	{
		this.SkipButton.SetActive(true);
		// With 0.5 s fades, an unskipped splash lasts about 0.5 + 2 + 0.5 = 3 seconds.
		yield return new WaitForSeconds(splashHangTime);
		this.SkipButton.SetActive(false);
		BScreenFade.StartFadeToBlack(fadeBetweenSplashesTime, false, delegate()
		{
			base.StartCoroutine(this.switchToTMSSplash());
		}, 1f);
	}

	private IEnumerator switchToTMSSplash()
	{
		this.CFSplash.SetActive(false);
		this.TMSSplash.SetActive(true);
		this.bfState = BootupFlowState.TMSSplash;
		BScreenFade.StartFadeToClear(fadeBetweenSplashesTime, false, delegate()
		{
			base.StartCoroutine(this.waitForTMSSplash());
		}, 1f);
		yield return null;
	}

	private IEnumerator waitForTMSSplash()
	{
		this.SkipButton.SetActive(true);
		yield return new WaitForSeconds(splashHangTime);
		this.SkipButton.SetActive(false);
		BScreenFade.StartFadeToBlack(fadeBetweenSplashesTime, false, delegate()
		{
			base.StartCoroutine(this.switchToAdSplash());
		}, 1f);
	}

	private IEnumerator switchToAdSplash()
	{
		this.TMSSplash.SetActive(false);
		this.AdDisclaimer.SetActive(true);
		this.bfState = BootupFlowState.AdDisclaimer;
		BScreenFade.StartFadeToClear(fadeBetweenSplashesTime, false, delegate()
		{
			base.StartCoroutine(this.waitForAdSplash());
		}, 1f);
		yield return null;
	}

	private IEnumerator waitForAdSplash()
	{
		this.SkipButton.SetActive(true);
		yield return new WaitForSeconds(splashHangTime);
		this.SkipButton.SetActive(false);
		// Unlike SkipToNext, the timed path goes straight to Story here without checking network
		// or banner.
		if (BTitleOverlay.HasSeenAgreement)
		{
			BScreenFade.FadeToScene("Story", false);
		}
		else
		{
			BScreenFade.StartFadeToBlack(fadeBetweenSplashesTime, false, delegate()
			{
				base.StartCoroutine(this.switchToSponsorSplash());
			}, 1f);
		}
	}

	private IEnumerator switchToSponsorSplash()
	{
		// No sponsorship object is activated; the screen stays black from the previous fade while
		// the loading ad is requested.
		this.AdDisclaimer.SetActive(false);
		this.bfState = BootupFlowState.UpfrontSponsorship;
		// The fallback starts before the request, so an ad that never begins still moves the flow
		// on.
		base.StartCoroutine(this.waitForBackupProgressToTitle());
		FreewheelManager.RequestAd(AdType.Loading, this.OnLoadingAdWatched, this.OnLoadingAdStarted);
		yield return null;
	}

	private IEnumerator waitForBackupProgressToTitle()
	{
		// If the ad has not started within 5 s, the flow moves on to Story. Once it starts, only
		// the ad's completion callback leaves this screen.
		yield return new WaitForSeconds(5f);
		if (!this.loadingAdHasStarted)
		{
			this.OnLoadingAdWatched();
		}
	}
}
