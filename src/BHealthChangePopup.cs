/*
 * Shows a pooled floating number for a health change. It places the popup at the given point with
 * a random sideways jitter, colours and formats the value, and makes it rise with an OutCirc ease
 * while it fades. Once the fade completes, it restores the font size and returns the object to
 * PoolHandle.
 */
using System;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class BHealthChangePopup : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI text;
	[SerializeField] private Color healthDown;
	[SerializeField] private Color healthUp;

	public ObjectPool PoolHandle;

	private const float travelTime = 1f;
	private const float hangTime = 0.75f;
	private const float fadeTime = 0.5f;

	public void Show(float _change, Vector3 _location, bool _critical){
		transform.position = _location + Vector3.right * UnityEngine.Random.Range(-30, 30);
		text.color = _change < 0f ? healthDown : healthUp;

		// The change is scaled by ten and truncated toward zero, so -2.57 becomes -25; any result
		// at or below -9990 is clamped to -9999.
		int val = (int)(10f * _change);
		if(val <= -9990)
			val = -9999;

		// Only non-negative changes get a plus sign, because negative values already carry a minus
		// sign from the integer.
		text.text = string.Format("{0}{1}", _change >= 0f ? "+" : string.Empty, val);

		// The size is saved before the critical enlargement so the completion callback can undo it
		// before the popup is reused from the pool.
		float originalFontSize = text.fontSize;

		if(_critical){
			text.fontSize *= 1.5f;
			transform.DOShakeRotation(0.8f, Vector3.forward * 50f, 60, 90f, true);
		}

		// Kill(true) completes this zero-length fade at once, so a recycled popup starts fully
		// opaque.
		text.DOFade(1f, 0f).Kill(true);

		// The rise height is a fraction of screen height: 20% for critical hits and 12% otherwise,
		// so 216 or about 130 pixels on a 1080-pixel-tall screen.
		transform.DOMoveY(_location.y + (_critical ? .2f : .12f) * Screen.height, travelTime, false).SetEase(Ease.OutCirc);
		// The fade waits fadeTime and then runs for fadeTime, so it ends at 1s together with the
		// rise; the object is released only when the fade completes.
		text.DOFade(0f, fadeTime).SetEase(Ease.Linear).SetDelay(fadeTime).OnComplete(() => {
			text.fontSize = originalFontSize;
			PoolHandle.Release(gameObject);
		});
	}
}
