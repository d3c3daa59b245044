namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the heavy grav-cannon. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXHeavyGravCannonContainer : VFXProjectileContainer
	{
	}
}
