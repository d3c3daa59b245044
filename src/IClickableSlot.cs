/*
 * Contract for a slot reacting to a click via OnMouseUpAsButton.
 */
using UnityEngine;

public interface IClickableSlot {
	void OnMouseUpAsButton();
}
