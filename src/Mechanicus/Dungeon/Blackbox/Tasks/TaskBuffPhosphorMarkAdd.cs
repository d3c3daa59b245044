using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.Vfxs;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// The phosphor mark lights its target up: a unit hidden by a stealth buff loses it, so it can
	/// be seen and targeted again while marked.
	/// </summary>
	public class TaskBuffPhosphorMarkAdd : TaskBuff<BuffPhosphorMark>
	{
		public override IEnumerator Execute()
		{
			if (this.nodeBuffable == null || this.nodeBuffable.GetBuffs() == null)
			{
				yield break;
			}

			VFXLibrary library = AssetLibrary.Get<VFXLibrary>();
			if (library != null && library.genericDebuffAdded != null)
			{
				AppendStep(new StepVFXPlay<VFX>(library.genericDebuffAdded, this.nodeBuffable.GetCenterPosition()));
			}

			List<Buff> stealths = new List<Buff>();
			foreach (Buff buff in this.nodeBuffable.GetBuffs().Gets())
			{
				if (buff is BuffStealth)
				{
					stealths.Add(buff);
				}
			}

			foreach (Buff stealth in stealths)
			{
				yield return Execute(new TaskINodeBuffableRemove(this.nodeBuffable, stealth, stealth.instanceNumber));
			}

			if (stealths.Count > 0)
			{
				// Enemies can face the unit again now that it is seen.
				yield return Execute(new TaskUnitsLookAtClosestEnemies(180f));
			}
		}
	}
}
