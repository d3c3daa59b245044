namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Ranged shot of a rod of covenant or a staff of light. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXRodOfCovenantContainer : VFXProjectileContainer
	{
	}
}
