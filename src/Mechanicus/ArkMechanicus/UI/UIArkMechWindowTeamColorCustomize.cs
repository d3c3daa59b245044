/*
 * Controls the team colour picker, made of a faction row (Mars, Metalica, Ryza, custom) and, under
 * custom, primary and secondary swatch palettes plus a primary intensity slider. Choices are
 * written straight into the saved team data and copied to two preview images. Opening adds the
 * cohort-colour context layer. The custom palettes set a SUB1 context, which is replaced by the
 * empty context one frame after a preset choice or after the palettes close. The opened flag
 * tracks whether the faction row is visible and drives the toggle in OnClickCustomize.
 */
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Interfaces.Triggers;
using I2.Loc;
using Mechanicus.Config;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using ZenveVik.AssetLibrary;
using FMODUnity;
namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechWindowTeamColorCustomize : MonoBehaviour, IInitializable
    {
        [SerializeField] private GameObject factionMars;
        [SerializeField] private GameObject factionMetalica;
        [SerializeField] private GameObject factionRyza;
        [SerializeField] private GameObject factionCustom;

        [SerializeField] private Image      customPrimaryImage;
        [SerializeField] private Image      customSecondaryImage;
        [SerializeField] private Slider     customPrimaryIntensitySlider;
        
        [SerializeField] private GameObject customPrimaryContainer;
        [SerializeField] private GameObject customSecondaryContainer;
        [SerializeField] private GameObject firstCustomColor;
        [SerializeField] private GameObject firstMenuOption;
        
        /// <summary>
        /// True while the faction row is visible; SetColorGraphics sets it, and enable, disable and
        /// Initialize clear it.
        /// </summary>
        private bool opened = false;

        /// <summary>
        /// Each enable hides every choice and reloads the previews and slider from the save, so the
        /// window always reopens collapsed.
        /// </summary>
        private void OnEnable()
        {
            factionMars.SetActive(false);
            factionMetalica.SetActive(false);
            factionRyza.SetActive(false);
            factionCustom.SetActive(false);
            
            customPrimaryContainer.SetActive(false);
            customSecondaryContainer.SetActive(false);

            customPrimaryImage.color   = SaveManager.Get().dataArk.team.GetPrimaryColor();
            customSecondaryImage.color = SaveManager.Get().dataArk.team.GetSecondaryColor();
            
            customPrimaryIntensitySlider.value = SaveManager.Get().dataArk.team.GetPrimaryIntensity();

            opened = false;
        }

        /// <summary>
        /// Stopping coroutines cancels a SUB1 reset that is still waiting for its frame when the
        /// window goes inactive.
        /// </summary>
        private void OnDisable()
        {
            StopAllCoroutines();
            
            factionMars.SetActive(false);
            factionMetalica.SetActive(false);
            factionRyza.SetActive(false);
            factionCustom.SetActive(false);
            
            customPrimaryContainer.SetActive(false);
            customSecondaryContainer.SetActive(false);
            
            opened = false;
        }
        
        /// <summary>
        /// Listeners are added, not replaced, so running Initialize a second time would register
        /// each swatch handler twice.
        /// </summary>
        void IInitializable.Initialize()
        {
            factionMars.SetActive(false);
            factionMetalica.SetActive(false);
            factionRyza.SetActive(false);
            factionCustom.SetActive(false);
            
            customPrimaryContainer.SetActive(false);
            customSecondaryContainer.SetActive(false);
            
            opened = false;
            
            // Passing true includes inactive buttons, so swatches inside the hidden containers
            // also get listeners.
            var primaryButtons = customPrimaryContainer.GetComponentsInChildren<Button>(true);
            
            foreach (var button in primaryButtons)
            {
                var tmp = button;
                // The colour comes from the first Image found on the swatch button or its
                // children, read at click time. It is saved and copied to the preview.
                button.onClick.AddListener(() =>
                {
                    SaveManager.Get().dataArk.team.SetPrimaryColor(tmp.GetComponentInChildren<Image>().color);
                    customPrimaryImage.color = tmp.GetComponentInChildren<Image>().color;
                });
            }

            var secondaryButtons = customSecondaryContainer.GetComponentsInChildren<Button>(true);

            foreach (var button in secondaryButtons)
            {
                var tmp = button;
                button.onClick.AddListener(() =>
                {
                    SaveManager.Get().dataArk.team.SetSecondaryColor(tmp.GetComponentInChildren<Image>().color);
                    customSecondaryImage.color = tmp.GetComponentInChildren<Image>().color;
                });
            }
        }

        /// <summary>
        /// Toggles on opened: when closed it opens the faction row, and when open it closes the
        /// palettes first and then the whole window.
        /// </summary>
        public void OnClickCustomize()
        {
            if(!opened)
                OpenColorWindow();
            else
            {
                CloseCustomColorWindow();
                CloseColorWindow();
            }
        }

        /// <summary>
        /// Removes the colour context layer and hides both levels; SetColorGraphics(false) also
        /// clears opened.
        /// </summary>
        public void CloseColorWindow()
        {
            GameContextSystem.RemoveLayer(GameContext<GameContextArkCohortColor>.Instance);
            SetCustomColorGraphics(false);
            SetColorGraphics(false);
        }

        private void CloseCoroutine()
        {
            StartCoroutine(CrtCloseCoroutine());
        }

        /// <summary>
        /// Waits one frame (yield 0) before setting SUB1 back to the empty context.
        /// </summary>
        private IEnumerator CrtCloseCoroutine()
        {
            yield return 0;
            GameContextSystem.SetContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1);
        }

        /// <summary>
        /// Moves selection back to the first faction option, keeps the faction row, hides the
        /// palettes and schedules the SUB1 reset.
        /// </summary>
        public void CloseCustomColorWindow()
        {
            ControllerManager.SetSelectedObject(firstMenuOption);

            SetCustomColorGraphics(false);
            SetColorGraphics(true);

            CloseCoroutine();
        }

        /// <summary>
        /// Shows or hides the four faction options together and keeps opened in step with them.
        /// </summary>
        private void SetColorGraphics(bool value)
        {
            factionMars.SetActive(value);
            factionMetalica.SetActive(value);
            factionRyza.SetActive(value);
            factionCustom.SetActive(value);

            opened = value;
        }

        private void SetCustomColorGraphics(bool value)
        {
            customPrimaryContainer.SetActive(value);
            customSecondaryContainer.SetActive(value);
        }

        public void OpenColorWindow()
        {
            GameContextSystem.AddLayer(GameContext<GameContextArkCohortColor>.Instance);
            
            SetCustomColorGraphics(false);
            SetColorGraphics(true);
            
            ControllerManager.SetSelectedObject(firstMenuOption);
        }
        
        /// <summary>
        /// Sets SUB1 to the custom context, which OnClickCustom checks to decide whether to open or
        /// close the palettes.
        /// </summary>
        public void OpenCustomColorWindow()
        {
            GameContextSystem.SetContext(GameContext<GameContextArkCohortColorCustom>.Instance, GameContextSystem.INDEX.SUB1);
            
            SetCustomColorGraphics(true);
            SetColorGraphics(true);

            ControllerManager.SetSelectedObject(firstCustomColor);
        }
        
        /// <summary>
        /// Preset choice: it collapses the palettes, schedules the SUB1 reset and writes the Mars
        /// primary colour, intensity and secondary colour into the save. The previews are then
        /// refreshed from the saved values.
        /// </summary>
        public void OnClickMars()
        {
            SetCustomColorGraphics(false);
            SetColorGraphics(true);
            CloseCoroutine();
            
            SaveManager.Get().dataArk.team.SetPrimaryColor(GameplayConfig.marsPrimaryColor);
            SaveManager.Get().dataArk.team.SetPrimaryIntensity(GameplayConfig.marsPrimaryIntensity);
            SaveManager.Get().dataArk.team.SetSecondaryColor(GameplayConfig.marsSecondaryColor);
            
            customPrimaryImage.color = SaveManager.Get().dataArk.team.GetPrimaryColor();
            customSecondaryImage.color = SaveManager.Get().dataArk.team.GetSecondaryColor();
        }
        
        /// <summary>
        /// Same steps as OnClickMars, using the Metalica preset values.
        /// </summary>
        public void OnClickMetalica()
        {
            SetCustomColorGraphics(false);
            SetColorGraphics(true);
            CloseCoroutine();
            
            SaveManager.Get().dataArk.team.SetPrimaryColor(GameplayConfig.metalicaPrimaryColor);
            SaveManager.Get().dataArk.team.SetPrimaryIntensity(GameplayConfig.metalicaPrimaryIntensity);
            SaveManager.Get().dataArk.team.SetSecondaryColor(GameplayConfig.metalicaSecondaryColor);
            
            customPrimaryImage.color = SaveManager.Get().dataArk.team.GetPrimaryColor();
            customSecondaryImage.color = SaveManager.Get().dataArk.team.GetSecondaryColor();
        }
        
        /// <summary>
        /// Same steps as OnClickMars, using the Ryza preset values.
        /// </summary>
        public void OnClickRyza()
        {
            SetCustomColorGraphics(false);
            SetColorGraphics(true);
            CloseCoroutine();
            
            SaveManager.Get().dataArk.team.SetPrimaryColor(GameplayConfig.ryzaPrimaryColor);
            SaveManager.Get().dataArk.team.SetPrimaryIntensity(GameplayConfig.ryzaPrimaryIntensity);
            SaveManager.Get().dataArk.team.SetSecondaryColor(GameplayConfig.ryzaSecondaryColor);
            
            customPrimaryImage.color = SaveManager.Get().dataArk.team.GetPrimaryColor();
            customSecondaryImage.color = SaveManager.Get().dataArk.team.GetSecondaryColor();
        }

        /// <summary>
        /// Open state is read from the game context rather than a field, so it follows whatever
        /// last set SUB1.
        /// </summary>
        public void OnClickCustom()
        {
            if (!GameContextSystem.HasContext(GameContext<GameContextArkCohortColorCustom>.Instance))
            {
                OpenCustomColorWindow();
            }
            else
            {
                CloseCustomColorWindow();
                ControllerManager.SetSelectedObject(firstMenuOption);
            }
        }

        /// <summary>
        /// Saves the slider value each time it is called; the preview images are left as they are.
        /// </summary>
        public void OnSliderPrimaryIntensity()
        {
            SaveManager.Get().dataArk.team.SetPrimaryIntensity(customPrimaryIntensitySlider.value);
        }
    }
}
