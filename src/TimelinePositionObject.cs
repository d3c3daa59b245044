/*
 * On enable, tweens the source to the destination's current position over the given duration.
 */
using DG.Tweening;
using UnityEngine;

public class TimelinePositionObject : MonoBehaviour {
	[SerializeField]
	private Transform source = null;
	[SerializeField]
	private Transform destination = null;
	[SerializeField]
	private float duration = 0;
	[SerializeField]
	private Ease easing;

	private void OnEnable() {
		if(source == null
		|| destination == null) {
			return;
		}
		// The target is captured now, so later moves of destination are not followed.
		source.DOMove(destination.position, duration).SetEase(easing);
	}
}
