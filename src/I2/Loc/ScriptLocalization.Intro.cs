/*
 * Properties for three numbered Intro terms, each looked up afresh through Get in the current
 * language.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static class Intro
		{
			/// <summary>
			/// The numbers are part of the keys, so each one needs its own term in the source.
			/// </summary>
			public static string Intro_Leave_Warp_Loc_1
			{
				get
				{
					return ScriptLocalization.Get("Intro/Intro_Leave_Warp_Loc_1", true, 0, true, false, null, null);
				}
			}

			public static string Intro_Leave_Warp_Loc_2
			{
				get
				{
					return ScriptLocalization.Get("Intro/Intro_Leave_Warp_Loc_2", true, 0, true, false, null, null);
				}
			}

			public static string Intro_Leave_Warp_Loc_3
			{
				get
				{
					return ScriptLocalization.Get("Intro/Intro_Leave_Warp_Loc_3", true, 0, true, false, null, null);
				}
			}
		}
	}
}
