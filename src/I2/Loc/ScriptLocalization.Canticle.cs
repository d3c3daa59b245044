/*
 * Read-only properties for the Canticle terms. Each one passes "Canticle/" plus its own name to
 * Get on every read, so no text is cached and a change of language shows at the next read.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static class Canticle
		{
			/// <summary>
			/// Null when the language source lacks the term, as for every property here.
			/// </summary>
			public static string CanticleLevel
			{
				get
				{
					return ScriptLocalization.Get("Canticle/CanticleLevel", true, 0, true, false, null, null);
				}
			}

			public static string CanticleObjectivePerfEnerAtk
			{
				get
				{
					return ScriptLocalization.Get("Canticle/CanticleObjectivePerfEnerAtk", true, 0, true, false, null, null);
				}
			}

			public static string CanticleObjectivePerfPhysAtk
			{
				get
				{
					return ScriptLocalization.Get("Canticle/CanticleObjectivePerfPhysAtk", true, 0, true, false, null, null);
				}
			}

			public static string CanticleProgression
			{
				get
				{
					return ScriptLocalization.Get("Canticle/CanticleProgression", true, 0, true, false, null, null);
				}
			}

			public static string CanticleUnknown
			{
				get
				{
					return ScriptLocalization.Get("Canticle/CanticleUnknown", true, 0, true, false, null, null);
				}
			}
		}
	}
}
