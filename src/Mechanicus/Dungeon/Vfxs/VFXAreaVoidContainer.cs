namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Void area effect, played over the area it covers. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXAreaVoidContainer : VFXProjectileContainer
	{
	}
}
