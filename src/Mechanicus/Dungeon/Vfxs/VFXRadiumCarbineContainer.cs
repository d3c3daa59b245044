namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the skitarii vanguard's radium carbine. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXRadiumCarbineContainer : VFXProjectileContainer
	{
	}
}
