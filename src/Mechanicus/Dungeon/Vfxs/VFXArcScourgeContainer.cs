namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Strike of the arc scourge. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXArcScourgeContainer : VFXProjectileContainer
	{
	}
}
