using System.Collections.Generic;

namespace Mechanicus.Saves
{
	/// <summary>
	/// A scene object whose state goes into the battle save. GetData yields its data objects in a
	/// fixed order; on load each one is handed back to Inject with its index in that order.
	/// </summary>
	public interface ISaveable
	{
		IEnumerable<ISavedInjectable> GetData();

		void Inject(int index, ISavedInjectable data);

		/// <summary>
		/// False while the object has nothing to save yet; it is then skipped.
		/// </summary>
		bool IsSaveable();
	}
}
