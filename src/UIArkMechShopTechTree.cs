/*
 * Hides tech tree entries that can't be offered. Initialize walks every blueprint below it,
 * inactive ones included, and turns off every Graphic of those whose constraint the library
 * reports as unavailable. Unless the Heretek DLC is owned and also enabled in the save, it hides
 * every object in dlcHeretekTech too. Only drawing is switched off, and the objects stay active.
 */
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.Interfaces.Triggers;
using ZenveVik.Platform;
using Mechanicus.Config;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;
using UnityEngine.UI;

public class UIArkMechShopTechTree : MonoBehaviour, IInitializable {
	public List<GameObject> dlcHeretekTech = new List<GameObject> ();
	
	public void Initialize() {
		foreach (UIBlueprint blueprint in GetComponentsInChildren<UIBlueprint>(true)) {

			// Entries with no blueprint are left visible.
			if (blueprint.Blueprint == null) {
				continue;
			}
			
			if (!AssetLibrary.Get<MechanicusLibrary>().ConstraintIsAvailable(blueprint.Blueprint.contraint)) {
				foreach (Graphic graphic in blueprint.GetComponentsInChildren<Graphic>(true)) {
					graphic.enabled = false;
				}
			}
		}

		// Both conditions must hold for the DLC entries to stay visible. For example, DLC owned
		// with the setting off still hides them.
		if (! (Platform.Get().HasDlc(DlcConfig.DLC_HERETECK) && SaveManager.Get().dataArk.Settings.HeretekDlc)) {
			if (dlcHeretekTech != null) {
				foreach (var item in dlcHeretekTech) {
					foreach (Graphic graphic in item.GetComponentsInChildren<Graphic>(true)) {
						graphic.enabled = false;
					}
				}
			}
		}
	}

}
