/*
 * Choice button that shows a glyph image instead of text. Initialize copies the image material and
 * tints it grey, green or red from how often the player has recorded this glyph. A press plays
 * sounds, shows the effect object, and dispatches the choice after 0.75 s.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using DG.Tweening;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Input;
using Mechanicus.Saves;
using Mechanicus.UI;
using UnityEngine;
using UnityEngine.UI;

public class UIExploEventActionGlyph : Mechanicus.Dungeon.UI.UIExploEventAction {
    public Image glyphImage;
    public GameObject vfx;

    public override void Initialize(DungeonEventDialogActionInfo dungeonEventDialogActionInfo, int index) {
        this.dungeonEventDialogActionInfo = dungeonEventDialogActionInfo;

        // A glyph is expected on the choice; ShowDialogActions uses this prefab for every choice
        // once one glyph is present.
        Glyph glyph = dungeonEventDialogActionInfo.eventDialogChoice.glyph;

        glyphImage.sprite = glyph.illustration;

        OnPressed += Pressed;

        // Resets the shared flag so the newly shown set of buttons accepts a click again.
        didClick = false;

        vfx.SetActive(false);

        // A copy of the material lets the tint below change this button only, not every image
        // sharing the material.
        glyphImage.material = Instantiate(glyphImage.material);

        int nb = SaveManager.Get().dataArk.story.GetGlyphCount(glyph);
        // The colour is revealed only once the saved count reaches the configured threshold; with
        // a threshold of 3, a count of 2 stays neutral and 3 shows green for a reward glyph or red
        // otherwise.
        if (nb >= AssetLibrary.Get<MechanicusLibrary>().gameplayConfig.nbGlyphClickToReveal) {
            if (glyph.isReward) {
                ShowGreen();
            }
            else {
                ShowRed();
            }
        }
        else {
            ShowNeutral();
        }
    }

    /// <summary>
    /// Ignored after any button has been clicked or when this choice is inactive.
    /// </summary>
    public void Pressed() {
        if (didClick) {
            return;
        }

        if (!dungeonEventDialogActionInfo.isActive) {
            return;
        }

        didClick = true;

        FmodExtensions.SafePlayOneShotAttached(gameObject, GetSoundEvent());
        FmodExtensions.SafePlayOneShotAttached(gameObject, "event:/UI/UI_EXPLORATION/M_EXPLO_Validation_PANNEAUX_DEVICE");

        StartCoroutine(DelayClick());

        // Clears the helper's second action prompt so no action prompt stays on screen during the
        // delay.
        ControllerHelper controllerHelper = ControllerManager.ControllerHelper;
        if (controllerHelper != null) {
            controllerHelper.SetAction2(null, I2LocalizationConfig.GLOBAL_ACTION.NONE);
        }
    }

    /// <summary>
    /// The effect shows for 0.75 s before the choice is sent through InputEvents.
    /// </summary>
    private IEnumerator DelayClick() {
        vfx.SetActive(true);

        yield return new WaitForSeconds(0.75f);

        InputEvents.OnDialogEventActionTriggered.Dispatch(dungeonEventDialogActionInfo);
    }

    public void ShowNeutral() {
        glyphImage.material.SetColor("_Color", new Color(0.31764707f, 0.31764707f, 0.31764707f));
        glyphImage.material.SetColor("_EffectColor", new Color(0.5529412f, 0.5529412f, 0.5529412f));
    }

    public void ShowGreen() {
        glyphImage.material.SetColor("_Color", new Color(0.19607843f, 0.3882353f, 0.14901961f));
        glyphImage.material.SetColor("_EffectColor", new Color(0.1764706f, 0.7294118f, 0f));
    }

    public void ShowRed() {
        glyphImage.material.SetColor("_Color", new Color(0.68235296f, 0f, 0f));
        glyphImage.material.SetColor("_EffectColor", new Color(0.68235296f, 0f, 0f));
    }
}
