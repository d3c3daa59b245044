namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Muzzle effect on the barrel of the phosphor blaster. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXPhosphorBlasterBarrelContainer : VFXProjectileContainer
	{
	}
}
