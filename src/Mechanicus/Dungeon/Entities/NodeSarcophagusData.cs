using System;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// State of a sarcophagus: whether it is active, and whether it was used up.
	/// </summary>
	[Serializable]
	public class NodeSarcophagusData : ISavedInjectable
	{
		public bool isActive = true;

		public bool isUsed;

		/// <summary>
		/// Every field is saved, so nothing of the scene has to be carried over.
		/// </summary>
		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
		}
	}
}
