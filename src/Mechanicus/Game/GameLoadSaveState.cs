/*
 * Calls TimeManager.Clean and stops every DOTween tween before loading the save at index, and
 * passes the load outcome back to the caller through result.
 */
using ZenveVik.TimeManager;
using DG.Tweening;
using Mechanicus.Saves;

namespace Mechanicus.Game
{
    public static class GameLoadSaveState
    {
        public static void Load(int index, out SaveResult result)
        {
            TimeManager.Clean();

            DOTween.KillAll();

            SaveManager.Load(index, out result);

            if(result.state == SaveResult.STATE.FAIL) return;
        }
    }
}
