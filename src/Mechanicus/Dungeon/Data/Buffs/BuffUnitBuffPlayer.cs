/*
 * Unit buff carrying a list of player buffs, with TaskBuffUnitBuffPlayerSpawn on spawn and
 * TaskBuffUnitBuffPlayerDie on death.
 */
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffUnitBuffPlayer : Buff, IBuffTriggerSpawn, IBuffTriggerDie
{
	public List<BuffPlayer> buffPlayers;

	ITaskBuff IBuffTriggerSpawn.GetTask()
	{
		return new TaskBuffUnitBuffPlayerSpawn();
	}

	ITaskBuff IBuffTriggerDie.GetTask()
	{
		return new TaskBuffUnitBuffPlayerDie();
	}

	public override object Clone()
	{
		BuffUnitBuffPlayer buffUnitBuffPlayer = (BuffUnitBuffPlayer)base.Clone();
		// Only the list reference is assigned, so the clone and its source share one list.
		buffUnitBuffPlayer.buffPlayers = buffPlayers;
		return buffUnitBuffPlayer;
	}
}
