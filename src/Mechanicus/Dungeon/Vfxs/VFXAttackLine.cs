using UnityEngine;

namespace Mechanicus.Dungeon.Vfxs
{
	/// <summary>
	/// Aim line from an attacker to what it aims at, shown while a target is chosen. The line is
	/// stretched from the start to the end; the direction marker sits at the end, turned along the
	/// line, and is shown only on the variant that shows the direction.
	/// </summary>
	public class VFXAttackLine : VFXLine
	{
		[SerializeField]
		private bool showDirection = true;

		/// <summary>
		/// Part stretched along the line: its local depth becomes the length of the line.
		/// </summary>
		[SerializeField]
		private Transform line;

		[SerializeField]
		private Transform directionMarker;

		protected override void OnPathChanged()
		{
			float length = Vector3.Distance(StartPosition, EndPosition);

			if (line != null)
			{
				line.position = StartPosition;
				if (length > 0f)
				{
					line.rotation = Quaternion.LookRotation(EndPosition - StartPosition);
				}
				Vector3 scale = line.localScale;
				line.localScale = new Vector3(scale.x, scale.y, length);
			}

			if (directionMarker != null)
			{
				directionMarker.gameObject.SetActive(showDirection && IsPlaying);
				directionMarker.position = EndPosition;
				if (length > 0f)
				{
					directionMarker.rotation = Quaternion.LookRotation(EndPosition - StartPosition);
				}
			}
		}
	}
}
