namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the heavy arc rifle. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXHeavyArcRifleContainer : VFXProjectileContainer
	{
	}
}
