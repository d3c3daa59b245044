namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Line drawn along the border a unit guards; it stays shown until stopped and follows the
	/// border it is given again when that changes.
	/// </summary>
	public class VFXDefensiveLine : VFXLine
	{
	}
}
