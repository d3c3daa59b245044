/*
 * Read-only properties for the Battle_Dialog terms; each read calls Get with the term's full path,
 * so the text follows the current language.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		public static class Battle_Dialog
		{
			public static string TP_GetCognition_1
			{
				get
				{
					return ScriptLocalization.Get("Battle_Dialog/TP_GetCognition_1", true, 0, true, false, null, null);
				}
			}

			public static string TP_NotEnoughCP_1
			{
				get
				{
					return ScriptLocalization.Get("Battle_Dialog/TP_NotEnoughCP_1", true, 0, true, false, null, null);
				}
			}
		}
	}
}
