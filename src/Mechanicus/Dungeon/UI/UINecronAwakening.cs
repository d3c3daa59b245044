/*
 * Shows a panel announcing a rise in the dungeon awakening level and the modifier that comes with
 * it. Show pushes an input context layer, hides the controller helper, activates the panel and
 * starts Display. Display reveals the buff icon and text after a short delay, then fills the gauge
 * from empty to full. It then switches the label to the current level and gives gamepad focus to
 * the continue button. Hide removes the context layer again, and HideAll deactivates the panel and
 * its effects.
 */
namespace Mechanicus.Dungeon.UI
{
    using ZenveVik.AssetLibrary;
    using ZenveVik.GameSystems.Contexts;
    using I2.Loc;
    using DG.Tweening;
    using FMODUnity;
    using Mechanicus;
    using Mechanicus.ArkMechanicus.UI;
    using Mechanicus.Contexts;
    using Mechanicus.Data.Libraries;
    using Mechanicus.Dungeon.Data.Libraries;
    using Mechanicus.Dungeon.Data.Level;
    using Mechanicus.Dungeon.Input;
    using Mechanicus.UI;
    using System.Collections;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class UINecronAwakening : MonoBehaviour, IUIElement
    {
        [SerializeField]
        private TextMeshProUGUI txtBuffDescription;
        [SerializeField]
        private Image imgBuff;
        [SerializeField]
        private UIAwakeLevelPopup awakeLevelPopup;
        [SerializeField]
        private Image imgBanner;
        [SerializeField]
        private UIButtonGreen btnContinue;
        [SerializeField]
        private GameObject goFXParent;
        [SerializeField]
        private GameObject gamepadButtonToSelect;
        private Coroutine displayCoroutine;

        public void Initialize()
        {
            this.HideAll();
        }

        public void Hide()
        {
            // Pairs with the AddLayer call in Show, so the awakening context is dropped when the
            // panel closes.
            GameContextSystem.RemoveLayer(GameContext<GameContextDungeonAwakening>.Instance, true);
            this.HideAll();
        }

        private void HideAll()
        {
            if (this.displayCoroutine != null)
            {
                base.StopCoroutine(this.displayCoroutine);
            }
            base.gameObject.SetActive(false);
            this.goFXParent.SetActive(false);
        }

        public void Show(DungeonModifier modifier)
        {
            // Pushed before anything is displayed, so input goes to the awakening context while
            // the panel is open.
            GameContextSystem.AddLayer(GameContext<GameContextDungeonAwakening>.Instance, GameContextSystem.INDEX.MAIN);
            ControllerManager.HideControllerHelper();
            this.awakeLevelPopup.Show();
            // Kills any tween still running on the gauge so it does not overwrite the fill that
            // Display resets and animates.
            this.awakeLevelPopup.imgGauge.DOKill(false);
            base.gameObject.SetActive(true);
            base.GetComponent<UIPanel>().Open();
            // The GameObject is activated above because Unity cannot start a coroutine on an
            // inactive object.
            base.StartCoroutine(this.Display(modifier));
            gameObject.SafePlayOneShotAttached("event:/UI/UI_EXPLORATION/M_EXPLO_Panneau_NECRON_Awakening");
            gameObject.SafePlayOneShotAttached("event:/UI/UI_EXPLORATION/M_EXPLO_NecronAwakening_VFX_Cercle_Vert");
        }

        private IEnumerator Display(DungeonModifier modifier)
        {
            // Shows the level before this awakening: the current alarm level minus one, clamped at
            // zero, so level 3 shows 2 and level 0 still shows 0.
            awakeLevelPopup.labelAwakeLevel.text = Mathf.Max((int)DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel() - 1, 0).ToString();
            awakeLevelPopup.imgGauge.fillAmount = 0f;
            goFXParent.SetActive(false);
            btnContinue.gameObject.SetActive(false);
            imgBuff.gameObject.SetActive(false);
            txtBuffDescription.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            imgBanner.sprite = AssetLibrary.Get<MechanicusLibrary>().GetSectorSprite(DungeonManager.mission.tileset);
            imgBuff.gameObject.SetActive(true);
            imgBuff.sprite = modifier.icon;
            txtBuffDescription.gameObject.SetActive(true);
            txtBuffDescription.text = string.Empty;
            txtBuffDescription.GetComponent<UIArkMechProgressiveTextMeshPro>().Launch(ScriptLocalization.Get(modifier.description));
            // Restarts the fill tween from 0 and suspends until it completes; the -1 leaves the
            // tween's duration unchanged.
            yield return awakeLevelPopup.FillTo(1f, 1f, Ease.Linear).ChangeStartValue(0f, -1f).WaitForCompletion();
            goFXParent.SetActive(true);
            awakeLevelPopup.imgGauge.fillAmount = 0f;
            // The label jumps to the full current level, for example from 2 to 3.
            awakeLevelPopup.labelAwakeLevel.text = ((int)DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel()).ToString();
            btnContinue.gameObject.SetActive(true);
            ControllerManager.OpenControllerHelper(ControllerHelper.SKIN.SKIN_2);
            ControllerManager.SetSelectedObject(gamepadButtonToSelect, 0);
        }

        public void OnClickContinue()
        {
            // Only raises the event; the panel is not hidden here.
            InputEvents.OnBtnContinueNecronAwakeningClicked.Dispatch();
        }
    }
}
