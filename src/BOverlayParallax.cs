/*
 * Fills a background with copies of one image that drift sideways across the canvas at random
 * heights, scales and speeds. When an item finishes a crossing, it restarts at the opposite edge.
 * initOverlay builds the copies once, stores each item's current tween in tweenMapping, and stops
 * them straight away. StartMotion resumes the tweens and fades the images in, while StopMotion
 * fades them out, pauses them and deactivates them. The tweens use unscaled time so the motion
 * continues while the game is paused.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class BOverlayParallax : MonoBehaviour
{
	[SerializeField] private Image baseImage;

	[SerializeField] private Layer[] parallaxLayer;

	[System.Serializable]
	public class Layer
	{
		/// <summary>
		/// Each layer adds Count items that share a direction sign and draw their speed and scale
		/// from its ranges.
		/// </summary>
		public int Direction;
		public int Count;
		public RandomRangedValue SpeedRange;
		public RandomRangedValue SizeRange;
	}

	private CanvasScaler parentScalar;

	private Dictionary<Transform, Tweener> tweenMapping;

	private bool doneInit;

	private void Awake(){
		parentScalar = GetComponentInParent<CanvasScaler>();

	}

	private void Start(){
		if(parallaxLayer.Length > 0){
			initOverlay();
		} else {
			// With no layers configured, the object removes itself.
			Destroy(gameObject);
		}
	}

	private void OnDestroy(){
		if(tweenMapping != null){
			foreach(KeyValuePair<Transform, Tweener> kv in tweenMapping){
				// Kill(false) stops each tween without completing it, so no wrap callbacks fire
				// during teardown.
				kv.Value.Kill(false);
			}
			tweenMapping.Clear();
		}
	}

	public void StopMotion(float _time){
		foreach(KeyValuePair<Transform, Tweener> kv in tweenMapping){
			Graphic g = kv.Key.GetComponent<Graphic>();
			if(g != null){
				Tweener tween = g.DOFade(0f, _time).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() => {
					// The tween is looked up when the fade completes, because every wrap replaces
					// the item's entry in tweenMapping.
					tweenMapping[kv.Key].Pause();
					kv.Key.gameObject.SetActive(false);
				});

				// A zero duration completes the fade at once, so items are hidden and paused
				// immediately; initOverlay relies on this.
				if(Mathf.Approximately(_time, 0f)){
					tween.Kill(true);
				}
			}
		}

		enabled = false;
	}

	public void StartMotion(float _time){
		// initOverlay builds items only on its first call, so StartMotion works even if it runs
		// before Start.
		initOverlay();
		
		enabled = true;

		foreach(KeyValuePair<Transform, Tweener> kv in tweenMapping){
			kv.Value.Play();
			kv.Key.gameObject.SetActive(true);

			Graphic g = kv.Key.GetComponent<Graphic>();
			if(g != null)
				g.DOFade(1f, _time).SetEase(Ease.Linear).SetUpdate(true);
		}
	}

	private void initOverlay(){
		if(doneInit)
			return;
		doneInit = true;

		tweenMapping = new Dictionary<Transform, Tweener>();

		Vector2 referenceResolution = parentScalar.referenceResolution;

		for(int li = 0; li < parallaxLayer.Length; ++li){
			Layer layer = parallaxLayer[li];

			for(int i = 0; i < layer.Count; ++i){
				RectTransform tform = null;
				// The first item of the first layer reuses baseImage itself; every other item is a
				// clone under the same parent.
				if(li == 0 && i == 0){
					tform = baseImage.rectTransform;
				} else {
					GameObject goObj = GameObject.Instantiate(baseImage.gameObject, baseImage.transform.parent);
					tform = goObj.GetComponent<RectTransform>();
				}

				// This null is a placeholder; initItemAtLocation replaces it with the real tween.
				tweenMapping.Add(tform, null);

				// The starting x is random across the reference width; for example, a draw of 0.25
				// with a width of 1920 gives x 480.
				initItemAtLocation(tform, layer, Random.Range(-0.5f, 0.5f) * referenceResolution.x);
			}
		}

		StopMotion(0f);
	}

	private void tweenFromOneSideToAnother(RectTransform _transform, Layer _layerInfo){
		Vector2 referenceResolution = parentScalar.referenceResolution;
		Vector2 size = _transform.rect.size;

		Vector3 pos = _transform.localPosition;

		// The target lies just past the edge on the direction's side: half the reference width
		// plus half the scaled item width. For example, a 1920 width and a 200-wide item at scale
		// 0.5 give ±1010.
		float targetPosX = Mathf.Sign(_layerInfo.Direction) * (referenceResolution.x * 0.5f + (size.x * 0.5f * _transform.localScale.x));

		float speed = _layerInfo.SpeedRange.floatValue;
		// Dividing distance by speed keeps the speed constant; going from -1010 to 1010 at 404
		// units per second takes 5s.
		float duration = Mathf.Abs(targetPosX - pos.x) / speed;

		tweenMapping[_transform] = _transform.DOLocalMoveX(targetPosX, duration).SetEase(Ease.Linear).SetUpdate(true).OnComplete(() => {
			// On arrival the item restarts at the mirrored x on the far edge, with a new height,
			// scale and speed.
			float invertedX = -targetPosX;

			initItemAtLocation(_transform, _layerInfo, invertedX);
		});
	}

	private void initItemAtLocation(RectTransform _transform, Layer _layerInfo, float x){
		// randomize the height position
		Vector2 referenceResolution = parentScalar.referenceResolution;

		// The height is random between half the reference height below centre and half above it.
		Vector3 pos = Vector3.up * Random.Range(-0.5f, 0.5f) * referenceResolution.y;
		// initialize off-screen
		pos.x = x;

		_transform.localPosition = pos;

		_transform.localScale = Vector2.one * _layerInfo.SizeRange.floatValue;

		tweenFromOneSideToAnother(_transform, _layerInfo);
	}
}
