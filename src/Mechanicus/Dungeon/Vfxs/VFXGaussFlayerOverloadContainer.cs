namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Overloaded gauss flayer discharge, chained from target to target or ending on an empty tile. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXGaussFlayerOverloadContainer : VFXProjectileContainer
	{
	}
}
