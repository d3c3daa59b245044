using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Settings shared by the entities on the map, kept in the entity library. Nodes fall back to
	/// the default values while no library is loaded.
	/// </summary>
	[CreateAssetMenu(menuName = "Config/Entity Config")]
	public class EntityConfig : ScriptableObject
	{
		public const float DEFAULT_SERVOSKULL_FOLLOW_SPEED = 4f;
		public const float DEFAULT_SERVOSKULL_LOOK_AT_SPEED = 360f;

		/// <summary>
		/// Speed, in units per second, of a servoskull keeping its place by the node it follows,
		/// when it has no movement speed of its own.
		/// </summary>
		public float servoskullFollowSpeed = DEFAULT_SERVOSKULL_FOLLOW_SPEED;

		/// <summary>
		/// Degrees per second a following servoskull turns to face what it looks at.
		/// </summary>
		public float servoskullLookAtSpeed = DEFAULT_SERVOSKULL_LOOK_AT_SPEED;
	}
}
