namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Explosion where the solar atomiser shot lands. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXSolarAtomiserHitContainer : VFXProjectileContainer
	{
	}
}
