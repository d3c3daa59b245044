/*
 * Moves a transform along a list of points with DOTween each time the component is enabled, at a
 * fixed speed and easing. Two Odin inspector read-outs show the path's length and how long travel
 * takes at the set speed. Both read-outs measure only between the listed points, not from the
 * source's starting position. Nothing happens if source or path is unset, or if speed is zero or
 * negative.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TimelinePathObject : MonoBehaviour {
	[SerializeField]
	private Transform source = null;
	[SerializeField]
	private List<Transform> path = null;
	[SerializeField]
	private float speed = 0;
	[SerializeField]
	private Ease easing;

	[ShowInInspector]
	private string Distance {
		// Sums the lengths between consecutive points, e.g. (0,0,0)→(3,4,0)→(3,4,12) gives 5+12 =
		// 17; an empty list reports 0.
		get {
			if(path == null
			|| path.Count == 0) {
				return "Distance: 0";
			}

			float sum = 0;
			for(int i = 1; i < path.Count; i++) {
				sum += Vector3.Distance(path[i - 1].position, path[i].position);
			}
			return "Distance: " + sum;
		}
	}

	[ShowInInspector]
	private string TotalDuration {
		get {
			if(path == null
			|| path.Count == 0) {
				return "Total duration: 0s";
			}
			// Guards the division below against zero and negative speed.
			if(speed <= 0) {
				return "Total duration: 0s";
			}

			float sum = 0;
			for(int i = 1; i < path.Count; i++) {
				sum += Vector3.Distance(path[i - 1].position, path[i].position);
			}
			// With the 17-unit path and speed 2 this reports 8.5s.
			return "Total duration: " + (sum / speed) + "s";
		}
	}

	private void OnEnable() {
		if(source == null
		|| path == null) {
			return;
		}
		if(speed <= 0) {
			return;
		}

		// SetSpeedBased makes the second argument units per second rather than a duration; every
		// enable starts a new tween.
		source.DOPath(path.Select(t => t.position).ToArray(), speed, PathType.Linear, PathMode.Full3D, 10)
			.SetSpeedBased()
			.SetEase(easing);
	}
}
