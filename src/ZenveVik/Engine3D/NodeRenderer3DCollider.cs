using UnityEngine;

namespace ZenveVik.Engine3D
{
	/// <summary>
	/// The colliders of a node's display, on the same object: line-of-sight and projectile casts
	/// find the node through them. Turning this part off turns them off, so the node stops
	/// blocking; turning it on makes it block again.
	/// </summary>
	public class NodeRenderer3DCollider : MonoBehaviour, INodeRenderer3D
	{
		private NodeRenderer3D nodeRenderer;

		/// <summary>
		/// The renderer of the node the colliders belong to; looked up above when not yet handed
		/// over.
		/// </summary>
		public NodeRenderer3D GetNodeRenderer()
		{
			if (this.nodeRenderer == null)
			{
				this.nodeRenderer = base.GetComponentInParent<NodeRenderer3D>();
			}
			return this.nodeRenderer;
		}

		void INodeRenderer3D.Initialize(NodeRenderer3D nodeRenderer)
		{
			this.nodeRenderer = nodeRenderer;
		}

		void INodeRenderer3D.UpdateRenderer()
		{
			this.SetCollidersEnabled(base.enabled);
		}

		private void OnEnable()
		{
			this.SetCollidersEnabled(true);
		}

		private void OnDisable()
		{
			this.SetCollidersEnabled(false);
		}

		private void SetCollidersEnabled(bool value)
		{
			foreach (Collider collider in base.GetComponents<Collider>())
			{
				collider.enabled = value;
			}
		}
	}
}
