/*
 * Supplies a string fixed at construction. GetValue returns it unchanged on every call whatever
 * controller is in use, and it returns null if null was passed in.
 */
namespace Mechanicus.Config.I2Localization
{
	public class I2LocGlobalParamFixedValue : I2LocGlobalParam
	{
		//-------------------------------------------------------------------------
		string value;

		//-------------------------------------------------------------------------
		public I2LocGlobalParamFixedValue(string value)
		{
			this.value = value;
		}

		//-------------------------------------------------------------------------
		public override string GetValue() => value;
	}

}
