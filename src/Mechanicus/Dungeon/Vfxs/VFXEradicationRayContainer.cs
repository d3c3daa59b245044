namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Ray of the eradication ray. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXEradicationRayContainer : VFXProjectileContainer
	{
	}
}
