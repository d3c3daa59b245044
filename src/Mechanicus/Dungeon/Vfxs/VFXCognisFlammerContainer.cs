namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Flame jet of the cognis flamer. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXCognisFlammerContainer : VFXProjectileContainer
	{
	}
}
