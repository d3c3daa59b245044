namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Ray of the volkite blaster. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXVolkiteBlasterContainer : VFXProjectileContainer
	{
	}
}
