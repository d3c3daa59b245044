/*
 * Properties for the HUD terms, each returning Get of "HUD/" plus its name, or null when the
 * language source lacks the term.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static class HUD
		{
			public static string IgnoreArmor
			{
				get
				{
					return ScriptLocalization.Get("HUD/IgnoreArmor", true, 0, true, false, null, null);
				}
			}

			public static string OutOfRange
			{
				get
				{
					return ScriptLocalization.Get("HUD/OutOfRange", true, 0, true, false, null, null);
				}
			}

			public static string ReanimationProtocol
			{
				get
				{
					return ScriptLocalization.Get("HUD/ReanimationProtocol", true, 0, true, false, null, null);
				}
			}

			/// <summary>
			/// Parameter application is off, so the text comes back with any placeholders still in
			/// it.
			/// </summary>
			public static string RepairValue
			{
				get
				{
					return ScriptLocalization.Get("HUD/RepairValue", true, 0, true, false, null, null);
				}
			}
		}
	}
}
