using System;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Data.Entities
{
	/// <summary>
	/// An entity whose node takes turns on the battle map.
	/// </summary>
	public interface IEntityControllable : IEntity
	{
		INodeControllable GetNodeControllable();

		/// <summary>
		/// Size in grid cells of the unit, read from its data asset.
		/// </summary>
		Int32 GetSize();
	}
}
