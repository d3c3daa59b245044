/*
 * Exposes three skill terms as static string properties; each read passes a literal "Skill/" term
 * to ScriptLocalization.Get with the same six fixed arguments and keeps nothing between reads.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static class Skill
		{
			public static string AcidBuff
			{
				get
				{
					return ScriptLocalization.Get("Skill/AcidBuff", true, 0, true, false, null, null);
				}
			}

			public static string AutoRepairName
			{
				get
				{
					return ScriptLocalization.Get("Skill/AutoRepairName", true, 0, true, false, null, null);
				}
			}

			public static string BurnBuff
			{
				get
				{
					return ScriptLocalization.Get("Skill/BurnBuff", true, 0, true, false, null, null);
				}
			}
		}
	}
}
