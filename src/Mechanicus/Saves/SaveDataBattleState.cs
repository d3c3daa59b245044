/*
 * Captures battle progress: turn count, turn entities, whose turn it is, battle data and
 * objectives. Defaults are turn 0 with empty lists; currentTurnEntity and battleData stay null.
 */
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data.Level.Battles;
using UnityEngine;

namespace Mechanicus.Saves
{
	public class SaveDataBattleState : SaveData
    {
	    public int nbTurn;
	    public List<ITurnEntity> turnEntities;
	    public ITurnEntity currentTurnEntity;
	    public BattleData battleData;
	    public List<ObjectiveBattleData> dataObjectives;
	    
	    public override void SetDefaultValues()
	    {
		    nbTurn = 0;
		    turnEntities = new List<ITurnEntity>();
		    battleData = null;
		    dataObjectives = new List<ObjectiveBattleData>();
	    }

	    public override void DataLoaded() { }
	}
}
