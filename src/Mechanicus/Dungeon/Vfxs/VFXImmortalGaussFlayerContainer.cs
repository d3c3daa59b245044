namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the immortal's gauss flayer. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXImmortalGaussFlayerContainer : VFXProjectileContainer
	{
	}
}
