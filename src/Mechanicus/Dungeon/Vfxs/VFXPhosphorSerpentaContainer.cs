namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the phosphor serpenta. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXPhosphorSerpentaContainer : VFXProjectileContainer
	{
	}
}
