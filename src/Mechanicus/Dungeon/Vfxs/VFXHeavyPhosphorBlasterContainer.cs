namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the heavy phosphor blaster. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXHeavyPhosphorBlasterContainer : VFXProjectileContainer
	{
	}
}
