namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the heavy destroyer's heavy gauss cannon. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXDestroyerHeavyGaussCannonContainer : VFXProjectileContainer
	{
	}
}
