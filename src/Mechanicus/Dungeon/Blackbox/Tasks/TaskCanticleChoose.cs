using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.Inputs;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Shows the canticle picker with the given canticles and sings the one the player picks: it
	/// counts as used for the rest of the mission, joins the canticles of the battle, gives its
	/// buffs to the Mechanicus and the Necron sides and runs its own effect. The picker opened at
	/// the start of a battle must be answered; the one opened by a techpriest's skill can be
	/// cancelled, which OnEnd reports with true.
	/// </summary>
	public class TaskCanticleChoose : Task
	{
		private readonly List<Canticle> canticles;

		private readonly bool isBattleStart;

		private Action<bool> onEnd;

		private NodeTechpriest techpriest;

		private Canticle chosen;

		private bool cancelled;

		public TaskCanticleChoose(List<Canticle> canticles, bool isBattleStart)
		{
			this.canticles = new List<Canticle>();
			if (canticles != null)
			{
				foreach (Canticle canticle in canticles)
				{
					if (canticle != null && !this.canticles.Contains(canticle))
					{
						this.canticles.Add(canticle);
					}
				}
			}

			this.isBattleStart = isBattleStart;
		}

		/// <summary>
		/// Called once the picker closes, with true when nothing was sung.
		/// </summary>
		public TaskCanticleChoose OnEnd(Action<bool> onEnd)
		{
			this.onEnd = onEnd;
			return this;
		}

		/// <summary>
		/// The techpriest singing the canticle; the camera turns to it while the picker is open.
		/// </summary>
		public TaskCanticleChoose SetTechpriest(NodeTechpriest techpriest)
		{
			this.techpriest = techpriest;
			return this;
		}

		public override IEnumerator Execute()
		{
			if (canticles.Count == 0)
			{
				End(true);
				yield break;
			}

			if (techpriest != null && BattleManager.engine3D != null)
			{
				AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, techpriest.GetCenterPosition()));
			}

			List<Canticle> shown = new List<Canticle>(canticles);
			AppendStep(new StepCallMethod(() =>
			{
				UICanticles ui = UIManager.GetUI<UICanticles>();
				if (ui != null)
				{
					ui.canticles = shown;
					ui.Show();
				}
			}));

			UICanticlesBtnChoose.OnCanticleChosen += OnCanticleChosen;
			if (!isBattleStart)
			{
				InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnCancel += OnCancel;
			}

			yield return new WaitUntil(() => chosen != null || cancelled);

			UICanticlesBtnChoose.OnCanticleChosen -= OnCanticleChosen;
			if (!isBattleStart)
			{
				InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnCancel -= OnCancel;
			}

			AppendStep(new StepCallMethod(() =>
			{
				UICanticles ui = UIManager.GetUI<UICanticles>();
				if (ui != null)
				{
					ui.Leave(false);
				}
			}));

			if (chosen == null)
			{
				End(true);
				yield break;
			}

			if (isBattleStart && BattleManager.battleData != null)
			{
				BattleManager.battleData.canticleChoose = true;
			}

			yield return Sing(chosen);

			End(false);
		}

		private IEnumerator Sing(Canticle canticle)
		{
			if (!DungeonManager.canticlesUsed.Contains(canticle))
			{
				DungeonManager.canticlesUsed.Add(canticle);
			}

			if (BattleManager.battleData != null && !BattleManager.battleData.canticles.Contains(canticle))
			{
				BattleManager.battleData.canticles.Add(canticle);
			}

			yield return GiveBuffs(DungeonManager.GetMechanicus(), canticle, Faction.TYPE.MECHANICUS);
			yield return GiveBuffs(DungeonManager.GetNecron(), canticle, Faction.TYPE.NECRON);

			if (canticle.OnExecute != null)
			{
				yield return Execute(canticle.OnExecute.Setup(canticle, DungeonManager.GetMechanicus()));
			}

			AppendStep(new StepFmodEventPlayOneShot("event:/UI/M_UI_validation_Choix_Cantiques"));
			AppendStep(new StepCallMethod(() =>
			{
				UICanticleActive ui = UIManager.GetUI<UICanticleActive>();
				if (ui != null)
				{
					ui.AddCanticle(canticle);
				}
			}));
		}

		private IEnumerator GiveBuffs(NodePlayer nodePlayer, Canticle canticle, Faction.TYPE faction)
		{
			if (nodePlayer == null)
			{
				yield break;
			}

			foreach (BuffPlayer buff in canticle.GetBuffs(faction))
			{
				if (buff == null)
				{
					continue;
				}

				yield return Execute(new TaskNodePlayerBuffAdd(nodePlayer, buff));
			}
		}

		private void OnCanticleChosen(Canticle canticle)
		{
			if (chosen != null || cancelled || !canticles.Contains(canticle))
			{
				return;
			}

			chosen = canticle;
		}

		private void OnCancel()
		{
			if (chosen != null)
			{
				return;
			}

			cancelled = true;
		}

		private void End(bool cancel)
		{
			if (onEnd != null)
			{
				onEnd(cancel);
			}
		}

		protected override string AddToStringInfo()
		{
			return "canticles: " + canticles.Count + " battle start: " + isBattleStart;
		}
	}
}
