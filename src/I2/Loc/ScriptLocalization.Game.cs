/*
 * Properties for the Game terms. Each getter passes its term path to Get with the same fixed
 * options, so all Game strings share the current language and the same RTL handling. Nothing is
 * stored between reads, so reading a property after the language changes gives the new text.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static class Game
		{
			/// <summary>
			/// The property only reads the localized text under "Game/AppVersion", so whatever it
			/// holds comes from the language source like any other term.
			/// </summary>
			public static string AppVersion
			{
				get
				{
					return ScriptLocalization.Get("Game/AppVersion", true, 0, true, false, null, null);
				}
			}

			public static string MainMenuNewGame
			{
				get
				{
					return ScriptLocalization.Get("Game/MainMenuNewGame", true, 0, true, false, null, null);
				}
			}

			public static string SaveStateAutosave
			{
				get
				{
					return ScriptLocalization.Get("Game/SaveStateAutosave", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Returned as stored text: with applyParameters false, Get does no substitution, so
			/// any format pattern in it has to be applied by the caller.
			/// </summary>
			public static string SaveStateDateFormat
			{
				get
				{
					return ScriptLocalization.Get("Game/SaveStateDateFormat", true, 0, true, false, null, null);
				}
			}

			public static string SaveStateDefaultName
			{
				get
				{
					return ScriptLocalization.Get("Game/SaveStateDefaultName", true, 0, true, false, null, null);
				}
			}

			public static string SaveStateInMission
			{
				get
				{
					return ScriptLocalization.Get("Game/SaveStateInMission", true, 0, true, false, null, null);
				}
			}

			public static string WindowInfoSaveCompleted
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowInfoSaveCompleted", true, 0, true, false, null, null);
				}
			}

			public static string WindowInfoSaveInProgress
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowInfoSaveInProgress", true, 0, true, false, null, null);
				}
			}

			public static string WindowPauseSave
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowPauseSave", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// As in every getter, FixForRTL and ignoreRTLnumbers are both passed as true, and
			/// maxLineLengthForRTL is passed as 0.
			/// </summary>
			public static string WindowSettingsKBArrowkeys
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowSettingsKBArrowkeys", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Each key must match its term in the language source exactly, since the key string is
			/// the only link between the property and the text.
			/// </summary>
			public static string WindowWarningBackDesktopTitle
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningBackDesktopTitle", true, 0, true, false, null, null);
				}
			}

			public static string WindowWarningBackMainMenuTitle
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningBackMainMenuTitle", true, 0, true, false, null, null);
				}
			}

			public static string WindowWarningBackShipMsg
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningBackShipMsg", true, 0, true, false, null, null);
				}
			}

			public static string WindowWarningBackShipTitle
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningBackShipTitle", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// The Msg and Title terms are separate properties, so a window using both makes two
			/// lookups, and either one may be null on its own.
			/// </summary>
			public static string WindowWarningDeleteSaveMsg
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningDeleteSaveMsg", true, 0, true, false, null, null);
				}
			}

			public static string WindowWarningDeleteSaveTitle
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningDeleteSaveTitle", true, 0, true, false, null, null);
				}
			}

			public static string WindowWarningReplaceSaveMsg
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningReplaceSaveMsg", true, 0, true, false, null, null);
				}
			}

			public static string WindowWarningReplaceSaveTitle
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningReplaceSaveTitle", true, 0, true, false, null, null);
				}
			}

			public static string WindowWarningSaveLostMsg
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningSaveLostMsg", true, 0, true, false, null, null);
				}
			}

			public static string WindowWarningSkipTutorialMsg
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningSkipTutorialMsg", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Passing null as the override language means the current language is used.
			/// </summary>
			public static string WindowWarningSkipTutorialTitle
			{
				get
				{
					return ScriptLocalization.Get("Game/WindowWarningSkipTutorialTitle", true, 0, true, false, null, null);
				}
			}
		}
	}
}
