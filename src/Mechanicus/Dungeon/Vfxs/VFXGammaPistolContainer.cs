namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the gamma pistol. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXGammaPistolContainer : VFXProjectileContainer
	{
	}
}
