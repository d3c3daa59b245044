using UnityEngine;

namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Effect of one weapon shot, holding its parts: the muzzle flash played at the start, the
	/// projectile that flies from the start to the end, and the impact played at the end. The hit
	/// is raised when the projectile arrives, after the launch delay and the flight (distance over
	/// speed; a speed of zero or less makes a beam that reaches the end at once), and the hit end
	/// once the impact duration has passed. A container played at a single position (an explosion,
	/// a hit flash) hits there after its launch delay. Any part may be left empty: the timing is
	/// the same without it. A shot always ends, even with no duration of its own.
	/// </summary>
	public class VFXProjectileContainer : VFX
	{
		[SerializeField]
		private VFX muzzle;

		[SerializeField]
		private VFX projectile;

		[SerializeField]
		private VFX impact;

		/// <summary>
		/// Time between the start of the play and the projectile leaving the muzzle.
		/// </summary>
		[SerializeField]
		private float launchDelay = 0f;

		/// <summary>
		/// Flight speed in world units a second; zero or less for a beam.
		/// </summary>
		[SerializeField]
		private float speed = 30f;

		/// <summary>
		/// Time between the hit and the hit end.
		/// </summary>
		[SerializeField]
		private float impactDuration = 0.3f;

		private Vector3 projectilePosition;

		public bool IsBeam
		{
			get { return speed <= 0f; }
		}

		public float GetDistance()
		{
			return Vector3.Distance(StartPosition, EndPosition);
		}

		public float GetTravelTime()
		{
			if (IsBeam)
			{
				return 0f;
			}
			return GetDistance() / speed;
		}

		public override float GetHitTime()
		{
			return Mathf.Max(0f, launchDelay) + GetTravelTime();
		}

		public override float GetHitEndTime()
		{
			return GetHitTime() + Mathf.Max(0f, impactDuration);
		}

		public override float GetEndTime()
		{
			return Mathf.Max(GetDuration(), GetHitEndTime());
		}

		protected override void OnPlay()
		{
			projectilePosition = StartPosition;

			if (muzzle != null)
			{
				muzzle.Play(StartPosition, Direction);
			}
			if (projectile != null)
			{
				if (IsBeam)
				{
					// The beam spans the whole shot at once, stretched along its length.
					projectile.PlayFromTo(StartPosition, EndPosition);
					Vector3 scale = projectile.transform.localScale;
					projectile.SetScale(new Vector3(scale.x, scale.y, Mathf.Max(GetDistance(), 0.01f)));
				}
				else
				{
					projectile.Play(StartPosition, Direction);
				}
			}
		}

		protected override void OnPlaying(float elapsed)
		{
			float travelTime = GetTravelTime();
			float t = travelTime > 0f ? Mathf.Clamp01((elapsed - Mathf.Max(0f, launchDelay)) / travelTime) : (elapsed >= launchDelay ? 1f : 0f);
			projectilePosition = Vector3.Lerp(StartPosition, EndPosition, t);

			if (projectile != null && projectile.IsPlaying && !IsBeam)
			{
				projectile.transform.position = projectilePosition;
			}
		}

		protected override void OnHitReached()
		{
			projectilePosition = EndPosition;

			if (projectile != null && !IsBeam)
			{
				projectile.Stop();
			}
			if (impact != null && IsPlaying)
			{
				impact.Play(EndPosition, Direction);
			}
		}

		protected override void OnStop()
		{
			StopPart(muzzle);
			StopPart(projectile);
			StopPart(impact);
		}

		private void StopPart(VFX part)
		{
			if (part != null && part != this)
			{
				part.Stop();
			}
		}
	}
}
