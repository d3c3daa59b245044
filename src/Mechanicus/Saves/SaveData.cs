/*
 * Abstract base for save sections: SetDefaultValues fills a fresh instance, and DataLoaded runs
 * after loading to rebuild runtime state.
 */
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Level.Battles;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Saves
{
	public abstract class SaveData
	{
		public abstract void SetDefaultValues();
		public abstract void DataLoaded();
	}
}
