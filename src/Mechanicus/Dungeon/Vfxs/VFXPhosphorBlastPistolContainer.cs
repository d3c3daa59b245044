namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the phosphor blast pistol. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXPhosphorBlastPistolContainer : VFXProjectileContainer
	{
	}
}
