namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Lightning arc of the arc pistol that ends on an empty floor tile, so it hits nothing. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXArcPistolLightningFloorContainer : VFXProjectileContainer
	{
	}
}
