namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Flame jet of the incendine combustor. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXIncendineCombustorContainer : VFXProjectileContainer
	{
	}
}
