namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Gravity implosion where the heavy grav-cannon shot lands. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXHeavyGravCannonHitContainer : VFXProjectileContainer
	{
	}
}
