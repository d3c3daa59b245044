using UnityEngine;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// An interpreter whose hover event can be raised on demand, so listeners are refreshed
	/// without the pointer moving. A null position means the current pointer position.
	/// </summary>
	public interface IInputInterpreterHoverable
	{
		void TriggerOnHover(Vector2? screenPosition);
	}
}
