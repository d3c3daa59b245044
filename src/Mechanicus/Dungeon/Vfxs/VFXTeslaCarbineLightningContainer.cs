namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Lightning arc of the tesla carbine, jumping to the next target; it raises the hit events on the target it reaches. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXTeslaCarbineLightningContainer : VFXProjectileContainer
	{
	}
}
