using System.Collections.Generic;
using ZenveVik.Engine3D;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Small tinted copy of a unit's model shown on its map marker. Only the model is copied, not
	/// the unit's components, and every renderer of the copy gets the preview material.
	/// </summary>
	public sealed class NodeDungeonPointerPreview : MonoBehaviour
	{
		private const string COLOR_PROPERTY = "_Color";

		/// <summary>
		/// Where the copy is placed; this object when left unset.
		/// </summary>
		[SerializeField]
		private Transform container;

		/// <summary>
		/// Hologram material given to the copy; without one the copy keeps its own materials and
		/// only their colour is set.
		/// </summary>
		[SerializeField]
		private Material previewMaterial;

		private readonly List<GameObject> copies = new List<GameObject>();

		/// <summary>
		/// Replaces any earlier copy with one of the renderer's model, tinted with color.
		/// </summary>
		public void Show(NodeRenderer3D nodeRenderer, Color color)
		{
			this.Hide();
			if (nodeRenderer == null)
			{
				return;
			}

			Transform parent = this.container != null ? this.container : base.transform;
			foreach (Transform source in GetModelParts(nodeRenderer))
			{
				GameObject copy = Object.Instantiate(source.gameObject, parent);
				copy.transform.localPosition = Vector3.zero;
				copy.transform.localRotation = Quaternion.identity;
				copy.SetActive(true);
				this.Tint(copy, color);
				this.copies.Add(copy);
			}
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			foreach (GameObject copy in this.copies)
			{
				if (copy != null)
				{
					Object.Destroy(copy);
				}
			}
			this.copies.Clear();
		}

		private void OnDestroy()
		{
			this.Hide();
		}

		/// <summary>
		/// The node's pivot holds its model. When the pivot is the unit root itself, the root's
		/// children that carry renderers are taken instead, so no unit component is copied.
		/// </summary>
		private static List<Transform> GetModelParts(NodeRenderer3D nodeRenderer)
		{
			List<Transform> parts = new List<Transform>();
			Node node = nodeRenderer.GetComponentInParent<Node>();
			Transform root = node != null ? node.transform : nodeRenderer.transform;
			Transform pivot = node != null ? node.pivot : null;

			if (pivot != null && pivot != root && pivot.GetComponentInChildren<Node>(true) == null)
			{
				parts.Add(pivot);
				return parts;
			}

			for (int i = 0; i < root.childCount; i++)
			{
				Transform child = root.GetChild(i);
				if (child.GetComponentInChildren<Renderer>(true) != null && child.GetComponentInChildren<Node>(true) == null)
				{
					parts.Add(child);
				}
			}
			return parts;
		}

		private void Tint(GameObject copy, Color color)
		{
			foreach (Renderer renderer in copy.GetComponentsInChildren<Renderer>(true))
			{
				if (this.previewMaterial != null)
				{
					renderer.material = new Material(this.previewMaterial);
				}
				if (renderer.material != null)
				{
					renderer.material.SetColor(COLOR_PROPERTY, color);
				}
			}
		}
	}
}
