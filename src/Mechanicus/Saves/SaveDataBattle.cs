/*
 * Bundles the battle turn state and the saved node lists into one save section. SetDefaultValues
 * and DataLoaded forward to both children in the same order, state then nodes. GetDefault returns
 * a fully initialised instance, and DataLoaded assumes both children exist.
 */
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data.Level.Battles;
using UnityEngine;

namespace Mechanicus.Saves
{
    public class SaveDataBattle : SaveData
    {
        public SaveDataBattleState state;
        public SaveDataBattleNode nodes;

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
            // Each child is created and then filled with its own defaults, so its collections
            // exist before any use.
            state = new SaveDataBattleState();
            state.SetDefaultValues();

            nodes = new SaveDataBattleNode();
            nodes.SetDefaultValues();
        }

        public override void DataLoaded()
        {
            state.DataLoaded();
            nodes.DataLoaded();
        }
        
        public static SaveDataBattle GetDefault()
        {
            SaveDataBattle data = new SaveDataBattle();
            data.SetDefaultValues();
            return data;
        }
    }
}
