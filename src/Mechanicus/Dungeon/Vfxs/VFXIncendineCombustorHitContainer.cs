namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Burst of flames where the incendine combustor jet lands. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXIncendineCombustorHitContainer : VFXProjectileContainer
	{
	}
}
