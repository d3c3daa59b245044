namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Lightning arc of the arc rifle that ends on an empty floor tile of the chain cone, so it hits nothing. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXArcRifleLightningFloorContainer : VFXProjectileContainer
	{
	}
}
