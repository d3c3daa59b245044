namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Lightning thrown by a necron generator. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXGeneratorLightningContainer : VFXProjectileContainer
	{
	}
}
