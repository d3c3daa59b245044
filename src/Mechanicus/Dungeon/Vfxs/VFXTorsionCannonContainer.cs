namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the torsion cannon. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXTorsionCannonContainer : VFXProjectileContainer
	{
	}
}
