using UnityEngine;

namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Wave of fire sent by the C'tan: played from a start towards an end, its front moves at its
	/// speed and sweeps a band of its width. The hit is raised when the front reaches the end, and
	/// the hit end once the flames there have died down.
	/// </summary>
	public class VFXCtanFireWave : VFX
	{
		/// <summary>
		/// Speed of the front in world units a second; zero or less reaches the end at once.
		/// </summary>
		[SerializeField]
		private float speed = 6f;

		/// <summary>
		/// Width of the band swept by the wave, across its direction.
		/// </summary>
		[SerializeField]
		private float width = 3f;

		[SerializeField]
		private float burnDuration = 0.5f;

		[SerializeField]
		private Transform front;

		private float travelled;

		public float GetDistance()
		{
			return Vector3.Distance(StartPosition, EndPosition);
		}

		public float GetTravelTime()
		{
			return speed > 0f ? GetDistance() / speed : 0f;
		}

		public Vector3 GetFrontPosition()
		{
			return StartPosition + Direction * travelled;
		}

		public override float GetHitTime()
		{
			return GetTravelTime();
		}

		public override float GetHitEndTime()
		{
			return GetHitTime() + Mathf.Max(0f, burnDuration);
		}

		public override float GetEndTime()
		{
			return Mathf.Max(GetDuration(), GetHitEndTime());
		}

		protected override void OnPlay()
		{
			travelled = 0f;
			PlaceFront();
		}

		protected override void OnPlaying(float elapsed)
		{
			float distance = GetDistance();
			travelled = speed > 0f ? Mathf.Min(distance, elapsed * speed) : distance;
			PlaceFront();
		}

		protected override void OnHitReached()
		{
			travelled = GetDistance();
			PlaceFront();
		}

		private void PlaceFront()
		{
			if (front != null)
			{
				front.position = GetFrontPosition();
				Vector3 scale = front.localScale;
				front.localScale = new Vector3(width, scale.y, scale.z);
			}
		}
	}
}
