/*
 * Exposes ten terms under the "Update1/" prefix as static string properties of a third nested
 * class of ScriptLocalization. Each getter passes a literal term, so a property name and its key
 * match only because both are written the same way. Every read calls ScriptLocalization.Get again,
 * with the same fixed arguments as the Skill and UI categories.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static class Update1
		{
			public static string Camapign_Videx_Message
			{
				get
				{
					return ScriptLocalization.Get("Update1/Camapign_Videx_Message", true, 0, true, false, null, null);
				}
			}

			public static string Campaign_AwakeningInProgress
			{
				get
				{
					return ScriptLocalization.Get("Update1/Campaign_AwakeningInProgress", true, 0, true, false, null, null);
				}
			}

			public static string Campaign_Scaevola_Message
			{
				get
				{
					return ScriptLocalization.Get("Update1/Campaign_Scaevola_Message", true, 0, true, false, null, null);
				}
			}

			public static string Effects_HUD_Cleanse_Target
			{
				get
				{
					return ScriptLocalization.Get("Update1/Effects_HUD_Cleanse_Target", true, 0, true, false, null, null);
				}
			}

			public static string Glyph_Event_Name
			{
				get
				{
					return ScriptLocalization.Get("Update1/Glyph_Event_Name", true, 0, true, false, null, null);
				}
			}

			public static string HUB_Character_Level
			{
				get
				{
					return ScriptLocalization.Get("Update1/HUB_Character_Level", true, 0, true, false, null, null);
				}
			}

			public static string HUB_Character_PopupLevel_Description
			{
				get
				{
					return ScriptLocalization.Get("Update1/HUB_Character_PopupLevel_Description", true, 0, true, false, null, null);
				}
			}

			public static string HUB_Customization_LevelUp_Forbidden
			{
				get
				{
					return ScriptLocalization.Get("Update1/HUB_Customization_LevelUp_Forbidden", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The UI_ prefix belongs to the term name only: these keys sit under "Update1/", and
			/// the UI class has no BtnLevelUp or ErrorDeployOnlyOneTroop of its own.
			/// </summary>
			public static string UI_BtnLevelUp
			{
				get
				{
					return ScriptLocalization.Get("Update1/UI_BtnLevelUp", true, 0, true, false, null, null);
				}
			}

			public static string UI_ErrorDeployOnlyOneTroop
			{
				get
				{
					return ScriptLocalization.Get("Update1/UI_ErrorDeployOnlyOneTroop", true, 0, true, false, null, null);
				}
			}
		}
	}
}
