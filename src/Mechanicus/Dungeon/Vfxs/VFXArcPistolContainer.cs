namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the arc pistol. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXArcPistolContainer : VFXProjectileContainer
	{
	}
}
