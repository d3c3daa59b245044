namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the skitarii ranger's galvanic rifle. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXGalvanicRifleContainer : VFXProjectileContainer
	{
	}
}
