/*
 * Adds a critical bonus modifier, tagged with the buff's criticalGuid, to the buffed node's
 * attributes. It then adds the buff returned by GetBuff to the node.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;

public class TaskBuffCogOccultarisStealthAdd : TaskBuff<BuffCogOccultarisStealth>
{
	public override IEnumerator Execute()
	{
		Attribute criticalModifier = this.nodeBuffable.GetAttributes().GetModifier(this.buff.criticalGuid);
		// Looking up the guid first means a node that already has the modifier does not get a
		// second one.
		if (criticalModifier == null)
		{
			criticalModifier = new AttributeCritical(this.buff.criticalBonus).SetType(Attribute.TYPE.ADD);
			criticalModifier.SetGuid(this.buff.criticalGuid);
			Apply(new GameEffectIAttributableAddModifiers(this.nodeBuffable, criticalModifier));
		}
		yield return Execute(new TaskINodeBuffableAdd(this.nodeBuffable, this.buff.GetBuff()));
	}
}
