/*
 * Button that shows how many canticles are left, goes disabled at zero and dispatches the
 * canticle-open input event when pressed. Hovering shows a localized label on a HUDTextInfo child;
 * leaving hides it.
 */
using I2.Loc;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;
using Button = UnityEngine.UI.Button;

public class UIExploCanticle : UIStateButtonEffect, IUIElement, IPointerEnterHandler, IPointerExitHandler
{
	public TextMeshProUGUI label;

	private void Start()
	{
		Button.OnPressed += Pressed;
	}
	

	/// <summary>
	/// Also activates the object, so the next refresh undoes a Hide. Zero disables the button; any
	/// other count, negative included, sets it back to normal.
	/// </summary>
	public void Refresh(int nbCanticles)
	{
		gameObject.SetActive(true);
		label.text = ( nbCanticles ).ToString();

		if ( nbCanticles == 0 ) {
			GetComponent<UIStateButton>().SetState(UIStateButton.STATE.DISABLE);
		} else {
			GetComponent<UIStateButton>().SetState(UIStateButton.STATE.NORMAL);
		}
	}

	void Pressed() {
		InputEvents.OnCanticleOpenTriggered.Dispatch();
	}

	#region IUIElement

	public void Initialize()
	{
	}

	public void Show()
	{
		gameObject.SetActive( true );
	}

	public void Hide()
	{
		gameObject.SetActive( false );
	}
	
	void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) {
		// The HUDTextInfo child is looked up on each hover, inactive children included.
		GetComponentInChildren<HUDTextInfo>(true).SetLine1(ScriptLocalization.UI.BtnCanticles, Color.white);
		GetComponentInChildren<HUDTextInfo>(true).ShowLine1();
	}
	
	void IPointerExitHandler.OnPointerExit(PointerEventData eventData) {
		GetComponentInChildren<HUDTextInfo>(true).ForceHide();
	}

	#endregion
}
