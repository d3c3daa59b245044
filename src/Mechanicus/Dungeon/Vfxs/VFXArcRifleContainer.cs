namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the arc rifle. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXArcRifleContainer : VFXProjectileContainer
	{
	}
}
