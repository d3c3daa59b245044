namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Lightning arc of the arc rifle, chained from the main target to the next ones; it raises the hit events on the target it reaches. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXArcRifleLightningContainer : VFXProjectileContainer
	{
	}
}
