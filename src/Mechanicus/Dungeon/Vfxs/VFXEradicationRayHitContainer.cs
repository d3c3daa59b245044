namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Explosion where the eradication ray lands. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXEradicationRayHitContainer : VFXProjectileContainer
	{
	}
}
