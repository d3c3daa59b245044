/*
 * Properties for the Effects terms. Every getter keeps no state and calls Get afresh, with RTL
 * fixing on, 0 as the line length, RTL numbers ignored and parameter application off, so any
 * placeholders in the text are left for the caller.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static class Effects
		{
			/// <summary>
			/// The term key is the category, a slash and the property name written out as a string.
			/// Renaming the property does not change its key, and a key missing from the source
			/// gives null.
			/// </summary>
			public static string HUD_Break_Armors
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Break_Armors", true, 0, true, false, null, null);
				}
			}

			public static string HUD_Deal_Damage
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Deal_Damage", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Like every getter here, this returns null when the term is absent, so code showing
			/// it should expect null.
			/// </summary>
			public static string HUD_Error_Cognition_Full
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Error_Cognition_Full", true, 0, true, false, null, null);
				}
			}

			public static string HUD_Error_Cognition_Nothing_To_Collect
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Error_Cognition_Nothing_To_Collect", true, 0, true, false, null, null);
				}
			}

			public static string HUD_Gain_Armor_Energ
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Gain_Armor_Energ", true, 0, true, false, null, null);
				}
			}

			public static string HUD_Gain_Armor_Physic
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Gain_Armor_Physic", true, 0, true, false, null, null);
				}
			}

			public static string HUD_Gain_Cognition
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Gain_Cognition", true, 0, true, false, null, null);
				}
			}

			public static string HUD_Gain_Critical
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Gain_Critical", true, 0, true, false, null, null);
				}
			}

			public static string HUD_Gain_Damage
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Gain_Damage", true, 0, true, false, null, null);
				}
			}

			public static string HUD_Gain_Movement
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Gain_Movement", true, 0, true, false, null, null);
				}
			}

			public static string HUD_Scan
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Scan", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The last term of the category. A new term needs a new property with its key written
			/// out in the same form.
			/// </summary>
			public static string HUD_Slow
			{
				get
				{
					return ScriptLocalization.Get("Effects/HUD_Slow", true, 0, true, false, null, null);
				}
			}
		}
	}
}
