/*
 * Attack-triggered buff holding damagePerAttack, 1 by default; each trigger call gets a new
 * TaskBuffRadiumBulletsOnAttack.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffRadiumBullets : Buff, IBuffTriggerAttack
{
	public int damagePerAttack = 1;

	/// <summary>
	/// Implemented publicly, so it can be called directly as well as through IBuffTriggerAttack.
	/// </summary>
	public ITaskBuff GetTask()
	{
		return new TaskBuffRadiumBulletsOnAttack();
	}

	public override object Clone()
	{
		BuffRadiumBullets buffRadiumBullets = (BuffRadiumBullets)base.Clone();
		buffRadiumBullets.damagePerAttack = damagePerAttack;
		return buffRadiumBullets;
	}
}
