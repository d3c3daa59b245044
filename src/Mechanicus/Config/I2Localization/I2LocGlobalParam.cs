/*
 * Base for values substituted into localized text; each subclass produces its string through
 * GetValue.
 */
using Mechanicus.Dungeon.Data.Libraries;
using static Mechanicus.Dungeon.Data.Libraries.ControllerManager;

namespace Mechanicus.Config.I2Localization
{
	public abstract class I2LocGlobalParam
	{
		//-------------------------------------------------------------------------
		public abstract string GetValue();
	}
}
