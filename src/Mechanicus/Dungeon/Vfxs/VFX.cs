using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// A visual effect played in the dungeon: placed at a position (or between a start and an end),
	/// turned towards a direction, and running for its duration in game time before it stops and
	/// hides itself. An effect with no duration runs until Stop is called.
	/// During a play the effect raises a hit, when it reaches what it aims at, and a hit end, when
	/// the impact is over; callers that move on with the effect (hit events of an attack, a step that
	/// waits) hook on them with SetOnHit, SetOnHitEnd and SetOnEnd. Those callbacks belong to one
	/// play (set them before or during it): they are dropped once that play has ended, so a pooled
	/// copy starts clean. A play that is stopped early, or hidden, still raises the hit and hit end
	/// it had not raised yet.
	/// </summary>
	public class VFX : MonoBehaviour
	{
		/// <summary>
		/// Life of one play in game seconds; zero or less keeps the effect running until Stop.
		/// </summary>
		[SerializeField]
		private float duration = 2f;

		/// <summary>
		/// Time after the start of a play when the effect reaches its target.
		/// </summary>
		[SerializeField]
		private float hitDelay = 0f;

		/// <summary>
		/// Time between the hit and the end of the impact.
		/// </summary>
		[SerializeField]
		private float hitEndDelay = 0.1f;

		/// <summary>
		/// When set, the effect hides its game object once a play has ended.
		/// </summary>
		[SerializeField]
		private bool disableOnEnd = true;

		private ParticleSystem[] particleSystems;

		private bool playing;
		private float elapsed;
		private bool hitRaised;
		private bool hitEndRaised;

		private Vector3 start;
		private Vector3 end;
		private Vector3 direction = Vector3.forward;

		private bool initialScaleKnown;
		private Vector3 initialScale = Vector3.one;

		private Action onHit;
		private Action onHitEnd;
		private Action onEnd;

		/// <summary>
		/// Raised at the end of every play, after its own end callback (for pools and owners).
		/// </summary>
		public event Action<VFX> OnEnded;

		public bool IsPlaying
		{
			get { return playing; }
		}

		public Vector3 StartPosition
		{
			get { return start; }
		}

		public Vector3 EndPosition
		{
			get { return end; }
		}

		public Vector3 Direction
		{
			get { return direction; }
		}

		protected virtual void Awake()
		{
			KeepInitialScale();
		}

		/// <summary>
		/// Life of one play; zero or less means the effect loops until stopped.
		/// </summary>
		public virtual float GetDuration()
		{
			return duration;
		}

		/// <summary>
		/// Time from the start of the play to the hit.
		/// </summary>
		public virtual float GetHitTime()
		{
			return Mathf.Max(0f, hitDelay);
		}

		/// <summary>
		/// Time from the start of the play to the end of the impact.
		/// </summary>
		public virtual float GetHitEndTime()
		{
			return GetHitTime() + Mathf.Max(0f, hitEndDelay);
		}

		/// <summary>
		/// Time from the start of the play to its end: the duration, but never before the impact
		/// is over; infinite for a looping effect.
		/// </summary>
		public virtual float GetEndTime()
		{
			float life = GetDuration();
			if (life <= 0f)
			{
				return Mathf.Infinity;
			}
			return Mathf.Max(life, GetHitEndTime());
		}

		public VFX SetOnHit(Action callback)
		{
			onHit = callback;
			return this;
		}

		public VFX SetOnHitEnd(Action callback)
		{
			onHitEnd = callback;
			return this;
		}

		public VFX SetOnEnd(Action callback)
		{
			onEnd = callback;
			return this;
		}

		public VFX SetScale(Vector3 scale)
		{
			KeepInitialScale();
			transform.localScale = scale;
			return this;
		}

		public VFX SetParent(Transform parent)
		{
			transform.SetParent(parent, true);
			return this;
		}

		/// <summary>
		/// Plays at the position, keeping the current orientation.
		/// </summary>
		public void Play(Vector3 position)
		{
			Begin(position, position, transform.forward);
		}

		/// <summary>
		/// Plays at the position, turned towards the direction.
		/// </summary>
		public void Play(Vector3 position, Vector3 direction)
		{
			Begin(position, position, direction);
		}

		/// <summary>
		/// Plays from start towards end: the effect is placed at start and turned towards end.
		/// </summary>
		public void PlayFromTo(Vector3 start, Vector3 end)
		{
			Begin(start, end, end - start);
		}

		/// <summary>
		/// Ends the current play: raises the hit and hit end not raised yet, hides the effect and
		/// calls the end callbacks.
		/// </summary>
		public void Stop()
		{
			End(true);
		}

		private void End(bool hide)
		{
			if (!playing)
			{
				return;
			}

			playing = false;
			RaiseHit();
			RaiseHitEnd();
			OnStop();

			if (hide && disableOnEnd && gameObject.activeSelf)
			{
				gameObject.SetActive(false);
			}
			if (initialScaleKnown)
			{
				transform.localScale = initialScale;
			}

			Action ended = onEnd;
			onHit = null;
			onHitEnd = null;
			onEnd = null;

			if (ended != null)
			{
				ended();
			}
			if (OnEnded != null)
			{
				OnEnded(this);
			}
		}

		protected void SetPoints(Vector3 start, Vector3 end, Vector3 direction)
		{
			this.start = start;
			this.end = end;
			if (direction.sqrMagnitude > 1e-8f)
			{
				this.direction = direction.normalized;
				transform.rotation = Quaternion.LookRotation(this.direction);
			}
			transform.position = start;
		}

		/// <summary>
		/// Called once the effect is placed and shown, before any time has passed.
		/// </summary>
		protected virtual void OnPlay()
		{
		}

		/// <summary>
		/// Called every frame of a play with the game time spent since its start.
		/// </summary>
		protected virtual void OnPlaying(float elapsed)
		{
		}

		/// <summary>
		/// Called when the effect reaches its target.
		/// </summary>
		protected virtual void OnHitReached()
		{
		}

		/// <summary>
		/// Called when a play ends, before the effect is hidden.
		/// </summary>
		protected virtual void OnStop()
		{
		}

		private void Begin(Vector3 start, Vector3 end, Vector3 direction)
		{
			// Playing again while a play runs restarts it: the callbacks set stay for the new play.
			KeepInitialScale();
			SetPoints(start, end, direction);

			elapsed = 0f;
			hitRaised = false;
			hitEndRaised = false;
			playing = true;

			gameObject.SetActive(true);
			if (!gameObject.activeInHierarchy)
			{
				// Under a hidden parent the effect would never advance: it ends at once.
				Stop();
				return;
			}

			if (particleSystems == null)
			{
				particleSystems = GetComponentsInChildren<ParticleSystem>(true);
			}
			foreach (ParticleSystem particleSystem in particleSystems)
			{
				if (particleSystem != null)
				{
					particleSystem.Clear();
					particleSystem.Play();
				}
			}

			OnPlay();
			Advance(0f);
		}

		private void Update()
		{
			if (playing)
			{
				Advance(Time.deltaTime);
			}
		}

		private void OnDisable()
		{
			// Hidden from outside (or with its parent): the play ends where it is.
			End(false);
		}

		private void Advance(float deltaTime)
		{
			elapsed += deltaTime;
			OnPlaying(elapsed);

			if (playing && !hitRaised && elapsed >= GetHitTime())
			{
				RaiseHit();
			}
			if (playing && !hitEndRaised && elapsed >= GetHitEndTime())
			{
				RaiseHitEnd();
			}
			if (playing && elapsed >= GetEndTime())
			{
				Stop();
			}
		}

		private void RaiseHit()
		{
			if (hitRaised)
			{
				return;
			}
			hitRaised = true;
			OnHitReached();
			if (onHit != null)
			{
				onHit();
			}
		}

		private void RaiseHitEnd()
		{
			if (hitEndRaised)
			{
				return;
			}
			hitEndRaised = true;
			if (onHitEnd != null)
			{
				onHitEnd();
			}
		}

		private void KeepInitialScale()
		{
			if (!initialScaleKnown && transform != null)
			{
				initialScale = transform.localScale;
				initialScaleKnown = true;
			}
		}
	}
}
