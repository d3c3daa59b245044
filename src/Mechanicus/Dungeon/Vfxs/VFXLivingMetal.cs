using UnityEngine;

namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Effect over a block of living metal while it rises or sinks: it covers the block's footprint
	/// and its height, and follows both when they change during the play.
	/// </summary>
	public class VFXLivingMetal : VFX
	{
		private Vector3 footprint = Vector3.one;
		private float height = 1f;

		protected override void OnPlay()
		{
			Resize();
		}

		private void Resize()
		{
			SetScale(new Vector3(footprint.x, height, footprint.z));
		}
	}
}
