namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the necron warrior's gauss flayer. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXGaussFlayerContainer : VFXProjectileContainer
	{
	}
}
