/*
 * Configures and shows the on-screen controller helper while a game context is active. Callers
 * build an instance with fluent SetSkin and SetActionN calls, and each SetActionN call appends an
 * entry to a list. Enable then opens the helper with the chosen skin, either at once or after
 * frameToWait through TimeManager.Delay, and pushes every stored entry into its matching slot.
 * Disable closes the helper and, if an instance is still reachable, blanks each slot this
 * behaviour had filled.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.TimeManager;
using I2.Loc;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Config.I2Localization;
using Mechanicus.UI;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.UI;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Input;
using Mechanicus.Config;
using Sirenix.OdinInspector;

#pragma warning disable 0414

namespace Mechanicus.Contexts {
//------------------------------------------------------------------------------
// G A M E   C O N T E X T   B E H A V I O U R   C O N T R O L L E R   H E L P E R   O P E N 
//------------------------------------------------------------------------------
public class GameContextBehaviourControllerHelperOpen
		 : GameContextBehaviour
{
	/// <summary>
	/// This skin is passed to OpenControllerHelper. It keeps the enum's default value if SetSkin is
	/// never called.
	/// </summary>
	private ControllerHelper.SKIN skin;
	/// <summary>
	/// Entries accumulate across calls and nothing removes or replaces them. Calling the same
	/// SetActionN twice adds two entries for one slot, and Open applies both in list order.
	/// </summary>
	[ShowInInspector]
	private List<ControllerHelper.Action> actions = new List<ControllerHelper.Action>();
	/// <summary>
	/// Zero or negative means the helper opens immediately in Enable. Positive values defer Open
	/// through TimeManager.Delay.
	/// </summary>
	[ShowInInspector]
	private int frameToWait;
	//------------------------------------------------------------------------------
	public GameContextBehaviourControllerHelperOpen(int frameToWait = 0)
	{
		this.frameToWait = frameToWait;
	}
	//------------------------------------------------------------------------------
	public GameContextBehaviourControllerHelperOpen SetSkin(ControllerHelper.SKIN skin)
	{
		// Returns this so the call can be chained with the SetActionN methods, as the battle skill
		// contexts do.
		this.skin = skin;
		return this;
	}
	//------------------------------------------------------------------------------
	public GameContextBehaviourControllerHelperOpen SetAction1(string text, I2LocalizationConfig.GLOBAL_ACTION globalAction)
	{
		// Each public SetActionN only fixes the slot id and forwards to the private SetAction.
		return SetAction(ControllerHelper.ACTION_ID.ACTION_1, text, globalAction);
	}

	public GameContextBehaviourControllerHelperOpen SetAction2(string text, I2LocalizationConfig.GLOBAL_ACTION globalAction)
	{
		return SetAction(ControllerHelper.ACTION_ID.ACTION_2, text, globalAction);
	}

	public GameContextBehaviourControllerHelperOpen SetAction3(string text, I2LocalizationConfig.GLOBAL_ACTION globalAction)
	{
		return SetAction(ControllerHelper.ACTION_ID.ACTION_3, text, globalAction);
	}

	public GameContextBehaviourControllerHelperOpen SetAction4(string text, I2LocalizationConfig.GLOBAL_ACTION globalAction)
	{
		return SetAction(ControllerHelper.ACTION_ID.ACTION_4, text, globalAction);
	}

	public GameContextBehaviourControllerHelperOpen SetAction5(string text, I2LocalizationConfig.GLOBAL_ACTION globalAction)
	{
		return SetAction(ControllerHelper.ACTION_ID.ACTION_5, text, globalAction);
	}

	public GameContextBehaviourControllerHelperOpen SetAction6(string text, I2LocalizationConfig.GLOBAL_ACTION globalAction)
	{
		return SetAction(ControllerHelper.ACTION_ID.ACTION_6, text, globalAction);
	}

	public GameContextBehaviourControllerHelperOpen SetAction7(string text, I2LocalizationConfig.GLOBAL_ACTION globalAction)
	{
		return SetAction(ControllerHelper.ACTION_ID.ACTION_7, text, globalAction);
	}

	public GameContextBehaviourControllerHelperOpen SetAction8(string text, I2LocalizationConfig.GLOBAL_ACTION globalAction)
	{
		return SetAction(ControllerHelper.ACTION_ID.ACTION_8, text, globalAction);
	}

	/// <summary>
	/// Records the slot, label text and global action as one ControllerHelper.Action. The text is
	/// stored as the string passed in, so a localized label is read when the behaviour is built,
	/// not when Open runs.
	/// </summary>
	private GameContextBehaviourControllerHelperOpen SetAction(ControllerHelper.ACTION_ID actionId, string text, I2LocalizationConfig.GLOBAL_ACTION globalAction)
	{
		actions.Add(new ControllerHelper.Action(actionId, text, globalAction));
		return this;
	}

	//------------------------------------------------------------------------------
	public override void Enable(GameContextSystem.INDEX index)
	{
		// A positive delay schedules Open and returns early. Otherwise the helper opens
		// synchronously below.
		if (frameToWait > 0)
		{
			TimeManager.Delay(frameToWait, Open);
			return;
		}
		Open();
	}
	//------------------------------------------------------------------------------
	private void Open()
	{
		// The helper is opened first so that ControllerManager.ControllerHelper refers to it
		// before any slots are set.
		ControllerManager.OpenControllerHelper(skin);

		// If opening leaves no helper instance, the stored actions are skipped rather than
		// dereferencing null.
		if (ControllerManager.ControllerHelper == null)
			return;

		foreach (var action in actions)
		{
			// Maps each entry's id to the matching SetActionN on the helper. An id outside
			// ACTION_1 to ACTION_8 matches no case and is ignored.
			switch (action.actionId)
			{
				case ControllerHelper.ACTION_ID.ACTION_1:
					ControllerManager.ControllerHelper.SetAction1(action.text, action.globalAction);
					break;
				case ControllerHelper.ACTION_ID.ACTION_2:
					ControllerManager.ControllerHelper.SetAction2(action.text, action.globalAction);
					break;
				case ControllerHelper.ACTION_ID.ACTION_3:
					ControllerManager.ControllerHelper.SetAction3(action.text, action.globalAction);
					break;
				case ControllerHelper.ACTION_ID.ACTION_4:
					ControllerManager.ControllerHelper.SetAction4(action.text, action.globalAction);
					break;
				case ControllerHelper.ACTION_ID.ACTION_5:
					ControllerManager.ControllerHelper.SetAction5(action.text, action.globalAction);
					break;
				case ControllerHelper.ACTION_ID.ACTION_6:
					ControllerManager.ControllerHelper.SetAction6(action.text, action.globalAction);
					break;
				case ControllerHelper.ACTION_ID.ACTION_7:
					ControllerManager.ControllerHelper.SetAction7(action.text, action.globalAction);
					break;
				case ControllerHelper.ACTION_ID.ACTION_8:
					ControllerManager.ControllerHelper.SetAction8(action.text, action.globalAction);
					break;
			}
		}
	}

	//------------------------------------------------------------------------------
	public override void Disable(GameContextSystem.INDEX index)
	{
		// Closes the helper first. Then, if an instance is still reachable, it clears only the
		// slots listed in actions and leaves other slots as they were.
		ControllerManager.CloseControllerHelper();

		if (ControllerManager.ControllerHelper == null)
			return;

		foreach (var action in actions)
		{
			switch (action.actionId)
			{
				case ControllerHelper.ACTION_ID.ACTION_1:
					// Null text together with GLOBAL_ACTION.NONE is how this behaviour blanks a
					// slot.
					ControllerManager.ControllerHelper.SetAction1(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
					break;
				case ControllerHelper.ACTION_ID.ACTION_2:
					ControllerManager.ControllerHelper.SetAction2(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
					break;
				case ControllerHelper.ACTION_ID.ACTION_3:
					ControllerManager.ControllerHelper.SetAction3(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
					break;
				case ControllerHelper.ACTION_ID.ACTION_4:
					ControllerManager.ControllerHelper.SetAction4(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
					break;
				case ControllerHelper.ACTION_ID.ACTION_5:
					ControllerManager.ControllerHelper.SetAction5(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
					break;
				case ControllerHelper.ACTION_ID.ACTION_6:
					ControllerManager.ControllerHelper.SetAction6(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
					break;
				case ControllerHelper.ACTION_ID.ACTION_7:
					ControllerManager.ControllerHelper.SetAction7(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
					break;
				case ControllerHelper.ACTION_ID.ACTION_8:
					ControllerManager.ControllerHelper.SetAction8(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
					break;
			}
		}
	}

	//------------------------------------------------------------------------------
	public override void RemoveLayer()
	{
	}

} // class GameContextBehaviourControllerHelperOpen 
} // namespace Mechanicus.Contexts 
