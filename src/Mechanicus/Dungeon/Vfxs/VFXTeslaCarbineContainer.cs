namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the tesla carbine. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXTeslaCarbineContainer : VFXProjectileContainer
	{
	}
}
