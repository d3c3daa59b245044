/*
 * Groups the dungeon map, state and team sections into one save section. SetDefaultValues creates
 * each child and fills its defaults. DataLoaded forwards to map, state, then team, and needs all
 * three present. GetDefault returns a ready instance.
 */
namespace Mechanicus.Saves
{
	public class SaveDataDungeon : SaveData
	{
		public SaveDataDungeonMap map;
		public SaveDataDungeonState state;
		public SaveDataDungeonTeam team;

		[System.Runtime.Serialization.OnSerializing]
		internal void OnSerializingMethod(System.Runtime.Serialization.StreamingContext context)
		{

		}

		[System.Runtime.Serialization.OnDeserialized()]
		internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
		{

		}

		public override void SetDefaultValues()
		{
			map = new SaveDataDungeonMap();
			map.SetDefaultValues();

			state = new SaveDataDungeonState();
			state.SetDefaultValues();

			team = new SaveDataDungeonTeam();
			team.SetDefaultValues();
		}

		public override void DataLoaded() {
			map.DataLoaded();
			state.DataLoaded();
			team.DataLoaded();
		}
		
		public static SaveDataDungeon GetDefault()
		{
			SaveDataDungeon data = new SaveDataDungeon();
			data.SetDefaultValues();
			return data;
		}
	}
}
