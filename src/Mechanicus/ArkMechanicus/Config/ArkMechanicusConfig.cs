/*
 * Wraps the ark's saved resource and countdown values, which live in SaveManager.Get().dataArk, in
 * static properties that raise static events when they are set, so listeners can update.
 * ForceRefresh sends the stored values again. The preview setter raises the resource event without
 * saving anything. CanLevelUp checks owned resource data against the library's XP cost for the
 * next level.
 */
using System;
using System.Linq;

using ZenveVik.AssetLibrary;
using ZenveVik.Utils;

using UnityEngine;

using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data;
using Mechanicus.Saves;

namespace Mechanicus.ArkMechanicus.Config {
	public static class ArkMechanicusConfig {
		#region Events
		#region Resource Data
		public static event Action<int> OnResourceDataValueChanged;
		public static int ResourceDataOwned {
			get { return SaveManager.Get().dataArk.resources.data; }
			set {
				// A negative input is saved as zero (-5 is stored as 0). A zero or positive value
				// is saved unchanged.
				SaveManager.Get().dataArk.resources.data = Mathf.Clamp(value, 0, value);

				if (OnResourceDataValueChanged != null)
					OnResourceDataValueChanged.Invoke(value);
			}
		}
		/// <summary>
		/// Only use this setter to show a preview of the value.
		/// Need to be carefull as it does not set the real value.
		/// </summary>
		public static int PreviewResourceDataOwned {
			// Only the event is raised and the save is left alone. Setting ResourceDataOwned or
			// calling ForceRefresh sends the stored amount again.
			set {
				if (OnResourceDataValueChanged != null)
					OnResourceDataValueChanged.Invoke(value);
			}
		}
		#endregion
		#region Countdown
		public static event Action<float> OnCountdownValueChanged;
		public static int OverallNecronCountdown {
			get { return SaveManager.Get().dataArk.story.OverallNecronCountdown; }
			set {
				SaveManager.Get().dataArk.story.OverallNecronCountdown = value;

				if (OnCountdownValueChanged != null) {
					OnCountdownValueChanged.Invoke(SaveManager.Get().dataArk.story.OverallNecronCountdown);
				}
			}
		}

		public static void AddOverallNecronCountdown(int value) {
			// The virtual countdown grows by at least 3, while the real countdown grows by exactly
			// value. For value 1 they grow by 3 and 1; for value -2 they grow by 3 and -2.
			SaveManager.Get().dataArk.story.VirtualOverallNecronCountdown += Mathf.Max(value, 3);
			OverallNecronCountdown = OverallNecronCountdown + value;
		}
		#endregion
		#region Forced Refresh

		/// <summary>
		/// Sends the countdown event first and then the resource event, both with the values read
		/// from the save.
		/// </summary>
		public static void ForceRefresh() {
			if (OnCountdownValueChanged != null) {
				OnCountdownValueChanged.Invoke(SaveManager.Get().dataArk.story.OverallNecronCountdown);
			}
			if (OnResourceDataValueChanged != null) {
				OnResourceDataValueChanged.Invoke(SaveManager.Get().dataArk.resources.data);
			}
		}

		#endregion
		#endregion

		#region Methods

		public static bool CanLevelUp(TechpriestData techpriestData) {
			// An exact match counts: with 100 owned and 100 needed, this returns true.
			return (ResourceDataOwned >= AssetLibrary.Get<MechanicusLibrary>().techpriestXpConfig.GetXPForNextLevel(techpriestData.level));
		}

		#endregion
	}
}
