using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Utils
{
	/// <summary>
	/// What lies under a point of the screen, or under the gamepad's cursor in the world: the
	/// objects of type T on the colliders the pointing ray meets, found on the collider's object or
	/// its parents, nearest first.
	/// </summary>
	public static class ScreenUtils
	{
		/// <summary>
		/// Height above the cursor from which the world is looked at when no camera is there.
		/// </summary>
		private const float GAMEPAD_RAY_HEIGHT = 100f;

		/// <summary>
		/// Fills objects with what the camera sees through the screen point. With distinct, an
		/// object met on several colliders is listed once, at its nearest.
		/// </summary>
		public static void GetObjectsHit<T>(Camera camera, Vector2 screenPosition, bool distinct, ref List<T> objects, LayerMask layerMask) where T : class
		{
			PrepareList(ref objects);
			if (camera == null)
			{
				return;
			}

			Ray ray = camera.ScreenPointToRay(new Vector3(screenPosition.x, screenPosition.y, 0f));
			Collect(ray, distinct, objects, layerMask);
		}

		/// <summary>
		/// Fills objects with what lies under the gamepad's cursor at the world position, seen from
		/// the main camera (or from straight above without one).
		/// </summary>
		public static void GetObjectsHitGamepad<T>(Vector3 worldPosition, bool distinct, ref List<T> objects, LayerMask layerMask) where T : class
		{
			PrepareList(ref objects);

			Ray ray;
			Camera camera = Camera.main;
			Vector3 direction = camera != null ? worldPosition - camera.transform.position : Vector3.zero;
			if (direction.sqrMagnitude > 1e-6f)
			{
				ray = new Ray(camera.transform.position, direction);
			}
			else
			{
				ray = new Ray(worldPosition + Vector3.up * GAMEPAD_RAY_HEIGHT, Vector3.down);
			}

			Collect(ray, distinct, objects, layerMask);
		}

		private static void PrepareList<T>(ref List<T> objects)
		{
			if (objects == null)
			{
				objects = new List<T>();
			}
			else
			{
				objects.Clear();
			}
		}

		private static void Collect<T>(Ray ray, bool distinct, List<T> objects, LayerMask layerMask) where T : class
		{
			RaycastHit[] hits = Physics.SphereCastAll(ray, 0f, Mathf.Infinity, layerMask);
			System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

			foreach (RaycastHit hit in hits)
			{
				if (hit.collider == null)
				{
					continue;
				}

				T found = hit.collider.GetComponentInParent<T>();
				if (found == null)
				{
					continue;
				}

				if (distinct && objects.Contains(found))
				{
					continue;
				}

				objects.Add(found);
			}
		}
	}
}
