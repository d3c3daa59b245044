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

#pragma warning disable 0414

namespace Mechanicus.Contexts {
//------------------------------------------------------------------------------
// G A M E   C O N T E X T   B E H A V I O U R   E V E N T   P I C K   F I R S T   O P T I O N 
//------------------------------------------------------------------------------
public class GameContextBehaviourEventPickFirstOption
		 : GameContextBehaviour
{
	//------------------------------------------------------------------------------
	public GameContextBehaviourEventPickFirstOption()

	{
	}
	//------------------------------------------------------------------------------
	public override void Enable(GameContextSystem.INDEX index)
	{
		// Auto-select runs only with a gamepad, an active EventSystem and nothing already
		// selected, so it never overrides the player's current focus. It runs once on enable and
		// does not keep re-selecting.
		if (UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == null && ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
		{
			// This assumes the event UI is registered with the UI manager. The shown code does not
			// guard against it being absent.
			UIManager.GetUI<UIExploEvent>().GamepadSelectFirstAction();
		}
	}
	//------------------------------------------------------------------------------
	public override void Disable(GameContextSystem.INDEX index)
	{
	}
	//------------------------------------------------------------------------------
	public override void RemoveLayer()
	{
	}
} // class GameContextBehaviourEventPickFirstOption 
} // namespace Mechanicus.Contexts 
