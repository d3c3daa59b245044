using System;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// State of a scarab nest: whether scarabs can still come out of it, and how many did.
	/// </summary>
	[Serializable]
	public class NodeScarabsTrapData : ISavedInjectable
	{
		public bool isActive = true;

		public int nbScarabsSpawned;

		/// <summary>
		/// Every field is saved, so nothing of the scene has to be carried over.
		/// </summary>
		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
		}
	}
}
