/*
 * Debug fly camera: SetEnable switches the GameObject, flag and Camera together and can jump to a
 * given transform. Update applies mouse look, axis movement, PageUp and PageDown climbing, and a P
 * key toggling Time.timeScale between 0 and 1; motion uses unscaled time, so the camera still
 * moves while paused.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace ZenveVik.Utils
{
	[RequireComponent(typeof(Camera))]
	public class FreeCamera : MonoBehaviour
	{
		public bool isEnable;
		public float cameraSensitivity = 90f;
		public float climbSpeed = 4f;
		public float normalMoveSpeed = 10f;
		public float slowMoveFactor = 0.25f;
		public float fastMoveFactor = 3f;

		private float rotationX = 0.0f;
		private float rotationY = 0.0f;
		private bool isPaused;

		private void Awake()
		{
			// This deactivates the GameObject, so Update stays idle until another script calls
			// SetEnable(true).
			SetEnable(false, null);
			}

		public void SetEnable(bool value, [CanBeNull]Transform t)
		{
			gameObject.SetActive(value);
			isEnable = value;
			GetComponent<Camera>().enabled = value;

			if (t != null)
			{
				transform.position = t.position;
				transform.rotation = t.rotation;
			}
		}

		private void Update()
		{
			if (!isEnable)
				return;

			float speed = normalMoveSpeed;

			// Shift divides by 4, Alt by 2.5 and both together by 10: from 10 down to 2.5 or 1
			// unit per second.
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
				speed /= 4;
			if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
				speed /= 2.5f;

			// These are per-frame deltas, not accumulated angles, so the clamp bounds only one
			// frame's turn.
			rotationX = Input.GetAxis("Mouse X") * cameraSensitivity * Time.unscaledDeltaTime;
			rotationY = Input.GetAxis("Mouse Y") * cameraSensitivity * Time.unscaledDeltaTime;
			rotationY = Mathf.Clamp(rotationY, -90, 90);

			float yRotation = Quaternion.AngleAxis(rotationX, Vector3.up).eulerAngles.y;
			float xRotation = Quaternion.AngleAxis(rotationY, Vector3.left).eulerAngles.x;
			transform.eulerAngles = new Vector3(transform.eulerAngles.x + xRotation, transform.eulerAngles.y + yRotation, 0);

			transform.position += transform.forward * speed * Input.GetAxisRaw("Vertical") * Time.unscaledDeltaTime;
			transform.position += transform.right * speed * Input.GetAxisRaw("Horizontal") * Time.unscaledDeltaTime;

			if (Input.GetKey(KeyCode.PageUp))
				transform.position += transform.up * climbSpeed * Time.unscaledDeltaTime;
			if (Input.GetKey(KeyCode.PageDown))
				transform.position -= transform.up * climbSpeed * Time.unscaledDeltaTime;

			if(Input.GetKeyDown(KeyCode.P))
			{
				if (isPaused)
				{
					Time.timeScale = 1;
					isPaused = false;
				}
				else
				{
					Time.timeScale = 0;
					isPaused = true;
				}
			}
		}
	}
}
