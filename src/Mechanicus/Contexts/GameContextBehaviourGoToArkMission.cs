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
// G A M E   C O N T E X T   B E H A V I O U R   G O   T O   A R K   M I S S I O N 
//------------------------------------------------------------------------------
public class GameContextBehaviourGoToArkMission
		 : GameContextBehaviour
{
	/// <summary>
	/// This is the button that opens the mission menu. Each instance reacts only to its own
	/// mapping.
	/// </summary>
	[ShowInInspector]
	private ControllerManager.CONTROLLER_MAPPING mapping;
	//------------------------------------------------------------------------------
	public GameContextBehaviourGoToArkMission(ControllerManager.CONTROLLER_MAPPING mapping)
	{
		this.mapping = mapping;
	}
	//------------------------------------------------------------------------------
	public override void Enable(GameContextSystem.INDEX index)
	{
		// This subscribes to a static event, so Enable must be paired with Disable to avoid
		// duplicate or stale handlers.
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
			// The mission menu is opened only when the pressed mapping matches this behaviour's
			// own mapping.
			UIArkMechanicus.uiNav.SelectMenu(UIArkMechanicus.uiNav.btnMission, true);
		}
	}
	//------------------------------------------------------------------------------
	public override void RemoveLayer()
	{
	}
} // class GameContextBehaviourGoToArkMission 
} // namespace Mechanicus.Contexts 
