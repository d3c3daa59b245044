/*
 * Lowers the music volume while a context is active and restores it afterwards, using DOTween.
 * Enable fades from the configured music volume down by the given fraction over 1.5 seconds.
 * Disable fades from the FMOD music bus's current volume back to the configured volume over 2
 * seconds. Both directions share one static tween, so starting a fade kills any running fade, from
 * any instance.
 */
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
using DG.Tweening;

#pragma warning disable 0414

namespace Mechanicus.Contexts {
//------------------------------------------------------------------------------
// G A M E   C O N T E X T   B E H A V I O U R   F M O D   U P D A T E   M U S I C   V O L U M E 
//------------------------------------------------------------------------------
public class GameContextBehaviourFmodUpdateMusicVolume
		 : GameContextBehaviour
{
	/// <summary>
	/// This is the fraction of the configured volume to remove, kept in the range 0 to 1.
	/// </summary>
	[ShowInInspector]
	private float percent;
	//------------------------------------------------------------------------------
	public GameContextBehaviourFmodUpdateMusicVolume(float percent)
	{
		// For example, 1.4 becomes 1, which fades to silence, and -0.2 becomes 0, which leaves the
		// volume unchanged.
		this.percent = Mathf.Clamp01(percent);
	}
	//------------------------------------------------------------------------------
	public override void Enable(GameContextSystem.INDEX index)
	{
		// For example, a configured volume of 0.8 with percent 0.25 gives a target of 0.8 * 0.75 =
		// 0.6.
		float volumeEnd = GameConfigSettings.VolumeMusic * (1 - percent);

		// Killing the shared tween first keeps an earlier fade from fighting this one.
		if (twnVolume != null)
			twnVolume.Kill();

		twnVolume = DOVirtual.Float(GameConfigSettings.VolumeMusic, volumeEnd, 1.5f, value => GameConfigSettings.UpdateVolumeMusic(value));
	}
	//------------------------------------------------------------------------------
	public override void Disable(GameContextSystem.INDEX index)
	{
		if (twnVolume != null)
			twnVolume.Kill();

		float volumeStart;
		// Reads the live bus volume so the fade back starts wherever the previous fade stopped.
		FMOD.Studio.Bus bus = FMODUnity.RuntimeManager.GetBus("Bus:/Music");

		// Falls back to the configured volume when no bus is returned.
		if (bus != null)
			bus.getVolume(out volumeStart, out volumeStart);
		else
			volumeStart = GameConfigSettings.VolumeMusic;

		// Ends on the configured volume, the same value Enable started from.
		twnVolume = DOVirtual.Float(volumeStart, GameConfigSettings.VolumeMusic, 2f, value => GameConfigSettings.UpdateVolumeMusic(value));
	}
	//------------------------------------------------------------------------------
	public override void RemoveLayer()
	{
	}
	//------------------------------------------------------------------------------
	#region Statics
	//------------------------------------------------------------------------------
	private static DG.Tweening.Tween twnVolume;
	//------------------------------------------------------------------------------
	#endregion // Statics
} // class GameContextBehaviourFmodUpdateMusicVolume 
} // namespace Mechanicus.Contexts 
