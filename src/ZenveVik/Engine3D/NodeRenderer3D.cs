using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.Engine3D
{
	/// <summary>
	/// Root of a node's 3D display. It hands itself to every INodeRenderer3D part below it (models,
	/// colliders, materials) and indexes the named points of the model ("POINT_..." transforms),
	/// which effects and hits are placed on.
	/// </summary>
	public class NodeRenderer3D : MonoBehaviour
	{
		private const string POINT_PREFIX = "POINT";

		private readonly List<INodeRenderer3D> renderers = new List<INodeRenderer3D>();

		private readonly List<Transform> points = new List<Transform>();

		private bool dataReady;

		private void Awake()
		{
			this.RefreshData(false);
		}

		/// <summary>
		/// Collects the parts again and initializes the new ones; with force every part is
		/// initialized again, as after the model was rebuilt. The points are indexed again too.
		/// </summary>
		public void RefreshData(bool force)
		{
			if (this.dataReady && !force)
			{
				return;
			}

			List<INodeRenderer3D> found = new List<INodeRenderer3D>(base.GetComponentsInChildren<INodeRenderer3D>(true));
			foreach (INodeRenderer3D renderer in found)
			{
				if (force || !this.renderers.Contains(renderer))
				{
					renderer.Initialize(this);
				}
			}
			this.renderers.Clear();
			this.renderers.AddRange(found);
			this.dataReady = true;

			this.RefreshPoints();
			this.UpdateRenderer();
		}

		/// <summary>
		/// Asks every part to refresh its output.
		/// </summary>
		public void UpdateRenderer()
		{
			foreach (INodeRenderer3D renderer in this.renderers)
			{
				renderer.UpdateRenderer();
			}
		}

		/// <summary>
		/// Indexes the point transforms under the renderer, inactive ones included.
		/// </summary>
		public void RefreshPoints()
		{
			this.points.Clear();
			foreach (Transform child in base.GetComponentsInChildren<Transform>(true))
			{
				if (child != base.transform && child.name.StartsWith(POINT_PREFIX))
				{
					this.points.Add(child);
				}
			}
		}

		/// <summary>
		/// The points whose name contains the pattern, such as Engine3DConfigPoint.POINT_HIT_CONTAINS.
		/// </summary>
		public List<Transform> GetPoints(string contains)
		{
			List<Transform> result = new List<Transform>();
			if (string.IsNullOrEmpty(contains))
			{
				return result;
			}
			foreach (Transform point in this.points)
			{
				if (point != null && point.name.Contains(contains))
				{
					result.Add(point);
				}
			}
			return result;
		}

		/// <summary>
		/// The point with exactly this name. Engine3DConfigPoint.NONE names the renderer itself;
		/// any other unknown name gives null.
		/// </summary>
		public Transform GetPoint(string name)
		{
			if (name == Engine3DConfigPoint.NONE)
			{
				return base.transform;
			}
			foreach (Transform point in this.points)
			{
				if (point != null && point.name == name)
				{
					return point;
				}
			}
			return null;
		}

		/// <summary>
		/// The first part or component of type T below the renderer, or null.
		/// </summary>
		public T Get<T>() where T : class
		{
			foreach (INodeRenderer3D renderer in this.renderers)
			{
				if (renderer is T typed)
				{
					return typed;
				}
			}
			return base.GetComponentInChildren<T>(true);
		}

		/// <summary>
		/// Every component of type T below the renderer, inactive ones included.
		/// </summary>
		public List<T> Gets<T>() where T : class
		{
			return new List<T>(base.GetComponentsInChildren<T>(true));
		}
	}
}
