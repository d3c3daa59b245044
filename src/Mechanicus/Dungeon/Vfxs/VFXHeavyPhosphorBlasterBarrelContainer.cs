namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Muzzle effect on the barrel of the heavy phosphor blaster. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXHeavyPhosphorBlasterBarrelContainer : VFXProjectileContainer
	{
	}
}
