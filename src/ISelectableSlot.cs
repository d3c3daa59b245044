/*
 * Slot hover contract; these method names match Unity's mouse message callbacks.
 */
using UnityEngine;

public interface ISelectableSlot {
	Transform SlotTransform { get; }

	void OnMouseEnter();

	void OnMouseExit();
}
