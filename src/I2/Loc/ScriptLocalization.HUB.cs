/*
 * Properties for the HUB terms. Each getter hands its "HUB/" term path to Get, which asks
 * LocalizationManager for the translation in the current language, and returns whatever comes
 * back, null included.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static class HUB
		{
			/// <summary>
			/// There is no caching: each read repeats the lookup, so code that reads a term every
			/// frame pays for a lookup every frame.
			/// </summary>
			public static string AwakeningLevel
			{
				get
				{
					return ScriptLocalization.Get("HUB/AwakeningLevel", true, 0, true, false, null, null);
				}
			}

			public static string Customization_Discipline_Info
			{
				get
				{
					return ScriptLocalization.Get("HUB/Customization_Discipline_Info", true, 0, true, false, null, null);
				}
			}

			public static string Customization_EquipmentEquip_Forbidden
			{
				get
				{
					return ScriptLocalization.Get("HUB/Customization_EquipmentEquip_Forbidden", true, 0, true, false, null, null);
				}
			}

			public static string Customization_EquipmentEquip_Used
			{
				get
				{
					return ScriptLocalization.Get("HUB/Customization_EquipmentEquip_Used", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Keys mix underscores and camel case and are used exactly as written. A key that
			/// differs from the source's term yields null.
			/// </summary>
			public static string Mission_End_NecronKilled
			{
				get
				{
					return ScriptLocalization.Get("HUB/Mission_End_NecronKilled", true, 0, true, false, null, null);
				}
			}

			public static string Mission_End_Status_Failure
			{
				get
				{
					return ScriptLocalization.Get("HUB/Mission_End_Status_Failure", true, 0, true, false, null, null);
				}
			}

			public static string Mission_End_Status_Success
			{
				get
				{
					return ScriptLocalization.Get("HUB/Mission_End_Status_Success", true, 0, true, false, null, null);
				}
			}

			public static string Mission_Preview_Go
			{
				get
				{
					return ScriptLocalization.Get("HUB/Mission_Preview_Go", true, 0, true, false, null, null);
				}
			}

			public static string Mission_Sector
			{
				get
				{
					return ScriptLocalization.Get("HUB/Mission_Sector", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// No parameters root and no override language are passed, so the text is that of the
			/// current language with no local parameters.
			/// </summary>
			public static string ShipName
			{
				get
				{
					return ScriptLocalization.Get("HUB/ShipName", true, 0, true, false, null, null);
				}
			}

			public static string Tech_Support_Title
			{
				get
				{
					return ScriptLocalization.Get("HUB/Tech_Support_Title", true, 0, true, false, null, null);
				}
			}

			public static string Tech_Weapon_Title
			{
				get
				{
					return ScriptLocalization.Get("HUB/Tech_Weapon_Title", true, 0, true, false, null, null);
				}
			}
		}
	}
}
