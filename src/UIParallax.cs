/*
 * Shifts this UI element opposite to the cursor, proportional to the cursor's offset from screen
 * centre.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIParallax : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		// Clamping keeps the offset bounded when the cursor leaves the window.
		Vector2 pos = new Vector2(Mathf.Clamp(Input.mousePosition.x, 0, Screen.width), Mathf.Clamp(Input.mousePosition.y, 0, Screen.height));
		pos = pos - new Vector2(Screen.width / 2f, Screen.height / 2f);

		// On 1920×1080 with the cursor at (1920,540), the offset (960,0) becomes (-0.96,0); z is
		// set to 0.
		transform.localPosition = pos * -0.001f;
	}
}
