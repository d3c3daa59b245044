using UnityEngine;

namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Path a moving platform will follow, drawn through its stops. A marker runs along the path
	/// from the first stop to the last at its speed, and starts again from the first stop.
	/// </summary>
	public class VFXPlatformPath : VFXLine
	{
		[SerializeField]
		private Transform marker;

		/// <summary>
		/// Speed of the marker in world units a second.
		/// </summary>
		[SerializeField]
		private float markerSpeed = 2f;

		private Vector3 markerPosition;

		protected override void OnPathChanged()
		{
			PlaceMarker(0f);
		}

		protected override void OnPlaying(float elapsed)
		{
			PlaceMarker(elapsed * markerSpeed);
		}

		private void PlaceMarker(float distance)
		{
			float length = GetLength();
			markerPosition = GetPointAt(length > 0f && !Closed ? Mathf.Repeat(distance, length) : distance);
			if (marker != null)
			{
				marker.position = markerPosition;
			}
		}
	}
}
