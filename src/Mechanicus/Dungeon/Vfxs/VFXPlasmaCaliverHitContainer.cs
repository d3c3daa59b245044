namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Plasma burst where the plasma caliver shot lands. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXPlasmaCaliverHitContainer : VFXProjectileContainer
	{
	}
}
