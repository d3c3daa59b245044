namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the macrostubber pistol. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXMacroPistolContainer : VFXProjectileContainer
	{
	}
}
