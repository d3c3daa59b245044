using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// One cell of a road between two rooms of the dungeon map, straight or turning. A road is
	/// hidden until it is walked or revealed, focused while the squad walks it, and blurred once
	/// both of its rooms are visited.
	/// </summary>
	public class RoadTile : MonoBehaviour
	{
		/// <summary>
		/// Map cell of the tile.
		/// </summary>
		[SerializeField] private Vector2 position;
		[SerializeField] private bool isCorner;
		[SerializeField] private bool focused;
		[SerializeField] private bool blurred;

		public void Setup(Vector2 position, bool isCorner)
		{
			this.position = position;
			this.isCorner = isCorner;
		}

		/// <summary>
		/// Shows the tile as walked.
		/// </summary>
		public void Focus()
		{
			this.focused = true;
			base.gameObject.SetActive(true);
		}

		public void SetBlur(bool blur)
		{
			this.blurred = blur;
		}
	}
}
