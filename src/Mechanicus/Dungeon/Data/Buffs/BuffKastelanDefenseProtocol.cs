/*
 * Buff holding armorPhys and armorEner, both zero by default; Clone copies the pair to the new
 * instance.
 */
namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffKastelanDefenseProtocol : Buff
{
	public int armorPhys;

	public int armorEner;

	public override object Clone()
	{
		BuffKastelanDefenseProtocol buffKastelanDefenseProtocol = (BuffKastelanDefenseProtocol)base.Clone();
		buffKastelanDefenseProtocol.armorPhys = armorPhys;
		buffKastelanDefenseProtocol.armorEner = armorEner;
		return buffKastelanDefenseProtocol;
	}
}
