namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Burst of flames where the cognis flamer jet lands. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXCognisFlammerHitContainer : VFXProjectileContainer
	{
	}
}
