/*
 * Singleton buff holding a damage count nbDamage, 1 by default, which Clone copies.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffFleshProtocol : Buff, IBuffSingleton
{
	public int nbDamage = 1;

	public override object Clone()
	{
		BuffFleshProtocol buffFleshProtocol = (BuffFleshProtocol)base.Clone();
		buffFleshProtocol.nbDamage = nbDamage;
		return buffFleshProtocol;
	}
}
