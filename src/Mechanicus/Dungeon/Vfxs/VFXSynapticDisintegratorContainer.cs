namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Shot of the deathmark's synaptic disintegrator. Its own parts and timing come from its prefab.
	/// </summary>
	public class VFXSynapticDisintegratorContainer : VFXProjectileContainer
	{
	}
}
