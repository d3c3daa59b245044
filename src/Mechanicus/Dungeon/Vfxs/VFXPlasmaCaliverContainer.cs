namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the plasma caliver. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXPlasmaCaliverContainer : VFXProjectileContainer
	{
	}
}
