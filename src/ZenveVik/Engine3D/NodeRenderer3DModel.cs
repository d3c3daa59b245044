using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.Engine3D
{
	/// <summary>
	/// The animated model of a node: its animator, the sounds its animations ask for, and its
	/// ragdoll (the rigid bodies of its bones, kinematic while the animator drives the model).
	/// </summary>
	public class NodeRenderer3DModel : MonoBehaviour, INodeRenderer3D
	{
		/// <summary>
		/// Set when another component plays the animation sounds of this model instead.
		/// </summary>
		public bool disableTriggerSoundEvent;

		[SerializeField]
		private Animator animator;

		private readonly List<Rigidbody> ragdollBodies = new List<Rigidbody>();

		private bool ragdollActive;

		/// <summary>
		/// The animator of the model; the first one under it when none was set.
		/// </summary>
		public Animator Animator
		{
			get
			{
				if (this.animator == null)
				{
					this.animator = base.GetComponentInChildren<Animator>(true);
				}
				return this.animator;
			}
		}

		void INodeRenderer3D.Initialize(NodeRenderer3D nodeRenderer)
		{
			this.RefreshRagdoll();
		}

		void INodeRenderer3D.UpdateRenderer()
		{
		}

		/// <summary>
		/// Turns the animator back on, e.g. after the ragdoll took over or after a pause.
		/// </summary>
		public void ActivateAnimator()
		{
			if (this.Animator != null)
			{
				this.Animator.enabled = true;
			}
		}

		public void DeactivateAnimator()
		{
			if (this.Animator != null)
			{
				this.Animator.enabled = false;
			}
		}

		// -------------------------------------------------------------------------------------------------------------
		// --- Ragdoll

		/// <summary>
		/// Collects the rigid bodies under the model again and makes them kinematic, so the
		/// animator drives the model until the ragdoll is activated.
		/// </summary>
		public void RefreshRagdoll()
		{
			this.ragdollBodies.Clear();
			this.ragdollBodies.AddRange(base.GetComponentsInChildren<Rigidbody>(true));
			this.ragdollActive = false;
			foreach (Rigidbody body in this.ragdollBodies)
			{
				body.isKinematic = true;
			}
		}

		public bool HasRagdoll()
		{
			if (this.ragdollBodies.Count == 0)
			{
				this.ragdollBodies.AddRange(base.GetComponentsInChildren<Rigidbody>(true));
			}
			return this.ragdollBodies.Count > 0;
		}

		/// <summary>
		/// Stops the animator and lets the bodies fall freely.
		/// </summary>
		public void RagdollActivate()
		{
			if (!this.HasRagdoll())
			{
				return;
			}

			this.DeactivateAnimator();
			foreach (Rigidbody body in this.ragdollBodies)
			{
				body.isKinematic = false;
			}
			this.ragdollActive = true;
		}

		/// <summary>
		/// Blows every body away from the start of the ray, as far as the farthest body.
		/// </summary>
		public void RagdollRayExplosion(Ray ray, float strength)
		{
			if (!this.ragdollActive)
			{
				return;
			}

			float radius = 0f;
			foreach (Rigidbody body in this.ragdollBodies)
			{
				radius = Mathf.Max(radius, Vector3.Distance(ray.origin, body.transform.position));
			}
			foreach (Rigidbody body in this.ragdollBodies)
			{
				body.AddExplosionForce(strength, ray.origin, radius + 1f);
			}
		}

		/// <summary>
		/// Pushes the body closest to the ray along its direction: the force comes from just
		/// behind that body on the ray.
		/// </summary>
		public void RagdollRayPush(Ray ray, float strength)
		{
			if (!this.ragdollActive)
			{
				return;
			}

			Rigidbody closest = null;
			float closestDistance = float.MaxValue;
			Vector3 closestPoint = ray.origin;
			foreach (Rigidbody body in this.ragdollBodies)
			{
				Vector3 position = body.transform.position;
				float along = Mathf.Max(0f, Vector3.Dot(position - ray.origin, ray.direction));
				Vector3 onRay = ray.GetPoint(along);
				float distance = Vector3.Distance(onRay, position);
				if (distance < closestDistance)
				{
					closest = body;
					closestDistance = distance;
					closestPoint = onRay;
				}
			}

			if (closest != null)
			{
				closest.AddExplosionForce(strength, closestPoint - ray.direction * 0.5f, closestDistance + 1f);
			}
		}
	}
}
