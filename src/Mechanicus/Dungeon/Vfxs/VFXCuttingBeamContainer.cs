namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Cutting beam of the acanthrite. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXCuttingBeamContainer : VFXProjectileContainer
	{
	}
}
