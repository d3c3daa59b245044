namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Explosion where a fireball lands. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXFireballHitContainer : VFXProjectileContainer
	{
	}
}
