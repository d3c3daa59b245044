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

		public Vector3 Footprint
		{
			get { return footprint; }
		}

		public float Height
		{
			get { return height; }
		}

		/// <summary>
		/// Size of the block on the ground: x and z are used.
		/// </summary>
		public VFXLivingMetal SetFootprint(Vector3 dimensions)
		{
			footprint = new Vector3(Mathf.Max(0f, dimensions.x), 1f, Mathf.Max(0f, dimensions.z));
			Resize();
			return this;
		}

		public VFXLivingMetal SetHeight(float height)
		{
			this.height = Mathf.Max(0f, height);
			Resize();
			return this;
		}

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
