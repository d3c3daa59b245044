using System.Collections.Generic;
using ZenveVik.Engine3D;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// The two looks of the heretek boss model: its first form, and the reanimated form it takes
	/// once its reanimation was used; while dead it keeps its first form. Each form is a set of
	/// objects under the model; the state is also written on the model's materials.
	/// </summary>
	public class NodeRendererXenariteBossRevivable : MonoBehaviour, INodeRenderer3D
	{
		public enum STATE
		{
			NORMAL,
			DEAD,
			REVIVED
		}

		public const string DEAD_PROPERTY = "_Dead";

		public const string REVIVED_PROPERTY = "_Revived";

		/// <summary>
		/// Shown in the first form only.
		/// </summary>
		[SerializeField]
		private List<GameObject> normalObjects = new List<GameObject>();

		/// <summary>
		/// Shown in the reanimated form only.
		/// </summary>
		[SerializeField]
		private List<GameObject> revivedObjects = new List<GameObject>();

		private readonly List<Renderer> renderers = new List<Renderer>();

		private STATE state = STATE.NORMAL;

		void INodeRenderer3D.Initialize(NodeRenderer3D nodeRenderer)
		{
			this.renderers.Clear();
			this.renderers.AddRange(base.GetComponentsInChildren<Renderer>(true));
		}

		void INodeRenderer3D.UpdateRenderer()
		{
			this.Apply();
		}

		public STATE GetState()
		{
			return this.state;
		}

		/// <summary>
		/// The boss lies dead, before its reanimation.
		/// </summary>
		public void Dead()
		{
			this.state = STATE.DEAD;
			this.Apply();
		}

		/// <summary>
		/// The boss rose again: its reanimated form is shown.
		/// </summary>
		public void Revive()
		{
			this.state = STATE.REVIVED;
			this.Apply();
		}

		/// <summary>
		/// A loaded boss that already used its reanimation comes back straight in its reanimated
		/// form.
		/// </summary>
		public void Load()
		{
			this.Revive();
		}

		private void Apply()
		{
			foreach (GameObject go in this.normalObjects)
			{
				if (go != null)
				{
					go.SetActive(this.state != STATE.REVIVED);
				}
			}

			foreach (GameObject go in this.revivedObjects)
			{
				if (go != null)
				{
					go.SetActive(this.state == STATE.REVIVED);
				}
			}

			foreach (Renderer renderer in this.renderers)
			{
				if (renderer == null || renderer.sharedMaterial == null)
				{
					continue;
				}

				renderer.material.SetFloat(DEAD_PROPERTY, this.state == STATE.DEAD ? 1f : 0f);
				renderer.material.SetFloat(REVIVED_PROPERTY, this.state == STATE.REVIVED ? 1f : 0f);
			}
		}
	}
}
