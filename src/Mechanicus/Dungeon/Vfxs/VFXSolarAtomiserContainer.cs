namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the solar atomiser. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXSolarAtomiserContainer : VFXProjectileContainer
	{
	}
}
