using System.Collections.Generic;
using ZenveVik.Engine3D;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// The glow of a Necron model that can reanimate: lit while the unit stands, dimmed while it
	/// lies dead waiting to rise again. The state is written on the model's materials.
	/// </summary>
	public class NodeRendererNecronRevivable : MonoBehaviour, INodeRenderer3D
	{
		public const string DEAD_PROPERTY = "_Dead";

		private readonly List<Renderer> renderers = new List<Renderer>();

		private bool dead;

		void INodeRenderer3D.Initialize(NodeRenderer3D nodeRenderer)
		{
			this.renderers.Clear();
			this.renderers.AddRange(base.GetComponentsInChildren<Renderer>(true));
		}

		void INodeRenderer3D.UpdateRenderer()
		{
			this.Apply();
		}

		/// <summary>
		/// Shows the model as a dead Necron waiting to reanimate.
		/// </summary>
		public void Dead()
		{
			this.dead = true;
			this.Apply();
		}

		/// <summary>
		/// Lights the model again once the unit has reanimated.
		/// </summary>
		public void Revive()
		{
			this.dead = false;
			this.Apply();
		}

		private void Apply()
		{
			foreach (Renderer renderer in this.renderers)
			{
				if (renderer == null || renderer.sharedMaterial == null)
				{
					continue;
				}

				renderer.material.SetFloat(DEAD_PROPERTY, this.dead ? 1f : 0f);
			}
		}
	}
}
