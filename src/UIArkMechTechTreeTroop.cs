/*
 * Troop node in the tech tree. Refresh writes the troop's localized name with its tier and sets
 * the portrait sprite and material. It then sets the attached state button to normal if the team
 * has unlocked this blueprint, or disabled if not. Clicks from that button are passed on through
 * onClicked, which the shop window sets to the troop popup's Show.
 */
using System;
using ZenveVik.AssetLibrary;
using DG.Tweening;
using I2.Loc;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Saves;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.Utils.I2Localization;

[RequireComponent(typeof(UIStateButton))]
public class UIArkMechTechTreeTroop : UIStateButtonEffect {
	public TroopBlueprint troopBlueprint;
	public Image portrait;
	public TextMeshProUGUI namePopup;

	public Action<UIArkMechTechTreeTroop> onClicked;
	
	/// <summary>
	/// Subscribing on enable and unsubscribing on disable means a disabled node gets no clicks and
	/// never holds two subscriptions.
	/// </summary>
	private void OnEnable() {
		Button.OnClicked += OnClicked;
	}

	private void OnDisable() {
		Button.OnClicked -= OnClicked;
	}

	public void Refresh() {
		SaveDataArkMechanicusTeam team = SaveManager.Get().dataArk.team;
		
		EntityControllableDataBase troopData = troopBlueprint.troop;
		if (troopData != null) {
			// The tier number goes into the localized canticle-level format string, which is then
			// added after the name with a space.
			string tier = I2LocalizationManager.Format(ScriptLocalization.Canticle.CanticleLevel, troopBlueprint.tier);
			namePopup.text = I2LocalizationManager.TranslateAndFormat(troopData.unitName) + " " + tier;
			portrait.sprite = troopData.sprAvatar;
			portrait.material = troopData.matAvatar;
		}
		
		bool isUnlocked = team.IsTroopUnlocked(troopBlueprint);
		if (isUnlocked) {
			Button.SetState(UIStateButton.STATE.NORMAL);
		} else {
			Button.SetState(UIStateButton.STATE.DISABLE);
		}
	}

	private void OnClicked() {
		if (onClicked != null) {
			onClicked(this);
		}
	}
	
}
