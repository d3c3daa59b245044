namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Volley of the sicarian infiltrator's flechette blaster. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXFlechetteBlasterContainer : VFXProjectileContainer
	{
	}
}
