namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the plasma culverin. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXPlasmaCulverinContainer : VFXProjectileContainer
	{
	}
}
