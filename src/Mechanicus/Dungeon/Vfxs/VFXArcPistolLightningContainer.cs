namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Lightning arc of the arc pistol, jumping from the first target to the next one; it raises the hit events on the target it reaches. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXArcPistolLightningContainer : VFXProjectileContainer
	{
	}
}
