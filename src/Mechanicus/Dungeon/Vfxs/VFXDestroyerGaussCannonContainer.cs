namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the destroyer's gauss cannon. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXDestroyerGaussCannonContainer : VFXProjectileContainer
	{
	}
}
