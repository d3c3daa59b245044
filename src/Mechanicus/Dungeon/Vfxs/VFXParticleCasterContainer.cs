namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the praetorian's particle caster. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXParticleCasterContainer : VFXProjectileContainer
	{
	}
}
