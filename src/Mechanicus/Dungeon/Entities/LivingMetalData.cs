using System;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// Saved state of a living metal block: how high it stands above its base.
	/// </summary>
	[Serializable]
	public class LivingMetalData : ISavedInjectable
	{
		public float height;

		void ISavedInjectable.Inject(ISavedInjectable oldObj, ISavedInjectable newObj)
		{
		}
	}
}
