using System.Collections.Generic;
using ZenveVik.Engine3D;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// The materials of a Mechanicus model that show its noosphere link: each renderer under the
	/// model gets its own copy of its material, tinted with the noosphere colour of its side.
	/// </summary>
	public class NodeRendererMaterialMechanicus : MonoBehaviour, INodeRenderer3D
	{
		public const string NOOSPHERE_COLOR = "_NoosphereColor";

		[SerializeField]
		private Color noosphereColor = Color.white;

		private readonly List<Renderer> renderers = new List<Renderer>();

		void INodeRenderer3D.Initialize(NodeRenderer3D nodeRenderer)
		{
			this.renderers.Clear();
		}

		void INodeRenderer3D.UpdateRenderer()
		{
			this.ApplyNoosphereColor();
		}

		public void SetNoosphereColor(Color color)
		{
			this.noosphereColor = color;
			this.ApplyNoosphereColor();
		}

		private void ApplyNoosphereColor()
		{
			if (this.renderers.Count == 0)
			{
				this.renderers.AddRange(base.GetComponentsInChildren<Renderer>(true));
			}

			foreach (Renderer renderer in this.renderers)
			{
				if (renderer == null || renderer.sharedMaterial == null)
				{
					continue;
				}

				renderer.material.SetColor(NOOSPHERE_COLOR, this.noosphereColor);
			}
		}
	}
}
