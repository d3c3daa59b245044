namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Lightning thrown by a Neftusk pillar. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXNeftuskPillarLightningContainer : VFXProjectileContainer
	{
	}
}
