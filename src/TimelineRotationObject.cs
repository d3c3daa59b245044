/*
 * On enable, snaps the source's rotation, relative to its parent, to stored angles.
 */
using UnityEngine;

public class TimelineRotationObject : MonoBehaviour {
	[SerializeField]
	private Transform source = null;
	[SerializeField]
	private Vector3 localEulerAngles;

	private void OnEnable() {
		if(source == null) {
			return;
		}
		source.localEulerAngles = localEulerAngles;
	}
}
