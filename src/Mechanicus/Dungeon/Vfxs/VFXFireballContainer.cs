namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Fireball thrown by the C'tan. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXFireballContainer : VFXProjectileContainer
	{
	}
}
