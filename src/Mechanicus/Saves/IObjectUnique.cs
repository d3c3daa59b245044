using System;

namespace Mechanicus.Saves
{
	/// <summary>
	/// An object known by a guid that stays the same across saves.
	/// </summary>
	public interface IObjectUnique
	{
		Guid GetGuid();
	}
}
