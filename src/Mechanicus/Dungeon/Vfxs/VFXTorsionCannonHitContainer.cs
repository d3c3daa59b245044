namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Impact where the torsion cannon shot lands. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXTorsionCannonHitContainer : VFXProjectileContainer
	{
	}
}
