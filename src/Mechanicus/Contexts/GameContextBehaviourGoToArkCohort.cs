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
using Sirenix;
using Sirenix.OdinInspector;
using Mechanicus.ArkMechanicus.UI;

#pragma warning disable 0414

namespace Mechanicus.Contexts {
//------------------------------------------------------------------------------
// G A M E   C O N T E X T   B E H A V I O U R   G O   T O   A R K   C O H O R T 
//------------------------------------------------------------------------------
public class GameContextBehaviourGoToArkCohort
		 : GameContextBehaviour
{
	/// <summary>
	/// This is the button that opens the cohort menu. Each instance reacts only to its own mapping.
	/// </summary>
	[ShowInInspector]
	private ControllerManager.CONTROLLER_MAPPING mapping;
	//------------------------------------------------------------------------------
	public GameContextBehaviourGoToArkCohort(ControllerManager.CONTROLLER_MAPPING mapping)
	{
		this.mapping = mapping;
	}
	//------------------------------------------------------------------------------
	public override void Enable(GameContextSystem.INDEX index)
	{
		// This subscribes to a static event. Enable and Disable must stay paired, or the handler
		// fires twice or keeps firing after the context has ended.
		ControllerManager.OnGamepadButtonDown += OnGamepadButtonDown;
	}
	//------------------------------------------------------------------------------
	public override void Disable(GameContextSystem.INDEX index)
	{
		ControllerManager.OnGamepadButtonDown -= OnGamepadButtonDown;
	}
	//------------------------------------------------------------------------------
	private void OnGamepadButtonDown(ControllerManager.CONTROLLER_MAPPING mapping)
	{
		if (this.mapping == mapping)
		{
			// The menu is opened only when the pressed button matches the stored mapping. The true
			// argument is passed on to SelectMenu unchanged.
			UIArkMechanicus.uiNav.SelectMenu(UIArkMechanicus.uiNav.btnTeam, true);
		}
	}
	//------------------------------------------------------------------------------
	public override void RemoveLayer()
	{
	}
} // class GameContextBehaviourGoToArkCohort 
} // namespace Mechanicus.Contexts 
