/*
 * Team sector of the ark hub. It places a model for each saved techpriest on its team slot, sets
 * up the troop slots, plays an ambient loop, and opens the customization window when a slot button
 * is clicked. Init may first remove the Heretek DLC troop slots, then binds and spawns techpriests
 * one at a time before setting up the troops. Select shows the tutorial prompt, starts the
 * ambiance, clears slots beyond the saved team size, repositions and re-triggers each model, then
 * raises OnDoneLoadingUnits. The click handler is subscribed only while the object is enabled.
 */
using ZenveVik.TimeManager;
using ZenveVik.Utils;
using ZenveVik.Utils.Fmod;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Mechanicus.ArkMechanicus
{
    public class ArkMechSectorTeam : MonoBehaviour, IArkMechSector
	{
        public UnityEvent OnDoneLoadingUnits;
        public UnityEvent OnLeaveMenu;
        [SerializeField]
        [DrawWithUnity]
        [FMODUnity.EventRef]

        private string fmodAmbianceEvent;
        private FmodEventInstance ambiance;
        /// <summary>
        /// Slots pair with the saved techpriest list by position: a slot's index is its index into
        /// techpriestsData.
        /// </summary>
        public List<ArkMechTeamSlot> teamSlots = new List<ArkMechTeamSlot>();
        public List<ArkMechTroopSlot> troopSlots = new List<ArkMechTroopSlot>();
        /// <summary>
        /// These slots may also appear in troopSlots; Init removes them from both lists when the
        /// DLC is unavailable.
        /// </summary>
        public List<ArkMechTroopSlot> troopSlotsDlcHeretek = new List<ArkMechTroopSlot>();

        private void OnEnable()
        {
            HUDArkMechTeamSlotButton.OnBtnSlotClick += OnBtnSlotClick;
        }

        private void OnDisable()
        {
            HUDArkMechTeamSlotButton.OnBtnSlotClick -= OnBtnSlotClick;

            if (ambiance != null)
            {
                ambiance.Stop(2f);
            }
        }

        /// <summary>
        /// The index selects both the techpriest edited in the customization window and the
        /// selection sound played. It is set on the window before the window is displayed.
        /// </summary>
        private void OnBtnSlotClick(int techpriestIndex)
        {
            FmodExtensions.SafePlayOneShot(gameObject, "event:/UI/M_UI_Hub_selection_Personnage_pour_Customisation");

            var window = UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
            window.techpriestIndex = techpriestIndex;

            FmodExtensions.SafePlayOneShot(gameObject, SaveManager.Get().dataArk.team.techpriestsData[techpriestIndex].info.sfxSelectionHub);
            UIArkMechanicus.DisplaySectorUI(window, true);
        }

        IEnumerator IArkMechSector.Init()
        {
            ambiance = new FmodEventInstance(fmodAmbianceEvent);
            // DLC slots are destroyed if the platform lacks the DLC or the save has it turned off.
            if (!ZenveVik.Platform.Platform.Get().HasDlc(Mechanicus.Config.DlcConfig.DLC_HERETECK) || !SaveManager.Get().dataArk.Settings.HeretekDlc)
            {
                if (troopSlotsDlcHeretek != null)
                {
                    foreach (var dlc in troopSlotsDlcHeretek)
                    {
                        Destroy(dlc.gameObject);
                        troopSlots.Remove(dlc);
                    }
                    // After clearing, the DLC loop at the end of Init has nothing to set up.
                    troopSlotsDlcHeretek.Clear();
                }
            }

            int index = 0;
            foreach (var techpriestSlot in teamSlots)
            {
                // Slots beyond the saved team size are left alone here; Select cleans them.
                if (index >= SaveManager.Get().dataArk.team.techpriestsData.Count)
                {
                    break;
                }

                techpriestSlot.Init(index);

                var techpriestData = SaveManager.Get().dataArk.team.techpriestsData[index];
                // Each spawn is awaited before the next, so techpriests load one after another.
                yield return TimeManager.LaunchCoroutine(Spawn(techpriestData, techpriestSlot));
                index++;
            }

            foreach (var troopSlot in troopSlots)
            {
                troopSlot.Init();
            }

            if (troopSlotsDlcHeretek != null)
            {
                foreach (var troopSlot in troopSlotsDlcHeretek)
                {
                    troopSlot.Init();
                }
            }
        }

        bool IArkMechSector.IsEnable() => GetGameObject().activeInHierarchy;

        void IArkMechSector.Select()
        {
            UITutoStoryManager.Instance.TryOpen(UITutoStoryManager.POSITION.MIDDLE,
             ZenveVik.AssetLibrary.AssetLibrary.Get<Data.Libraries.StoryLibrary>().TutoHubTeam.messages, SaveManager.Get().dataArk.story.tutoHubTeam);
            ambiance.Start(1f);

            int index = 0;

            foreach (var techpriestSlot in teamSlots)
            {
                // Clean hides the model of a techpriest no longer in the team and unbinds the
                // slot. Skipping the index increment does no harm, because every later slot is
                // also past the count.
                if (index >= SaveManager.Get().dataArk.team.techpriestsData.Count)
                {
                    techpriestSlot.Clean();
                    continue;
                }

                // A slot with no bound techpriest is bound here and its spawn is launched without
                // being awaited.
                if (techpriestSlot.GetTechpriestData() == null)
                {
                    techpriestSlot.Init(index);

                    var techpriestData = SaveManager.Get().dataArk.team.techpriestsData[index];
                    TimeManager.LaunchCoroutine(Spawn(techpriestData, techpriestSlot));
                }

                var model = techpriestSlot.GetTechpriestData().GetModel();

                model.transform.SetParent(techpriestSlot.transform);
                model.transform.localScale = Vector3.one;
                model.transform.localPosition = Vector3.zero;
                // Here the model sits at the slot origin, while Spawn raises it by 0.324 on y;
                // both turn it 90 degrees around y.
                model.transform.localEulerAngles = new Vector3(0, 90, 0);

                model.gameObject.SetActive(true);

                techpriestSlot.GetTechpriestData().RefreshModels();

                // Delays the HUB trigger through InvokeFunction, passing 1 as the delay. The
                // lambda captures this iteration's model.
                CoroutineUtils.InvokeFunction(this, () =>
                {
                    model.Animator.SetTrigger("HUB");
                }, 1);

                index++;
            }
            OnDoneLoadingUnits.Invoke();
        }

        /// <summary>
        /// Does nothing if either argument is null. It waits for the techpriest to spawn under the
        /// slot, positions the model, waits one frame, then fires the HUB trigger. It stops early
        /// if no model was produced.
        /// </summary>
        IEnumerator Spawn(TechpriestData techpriestData, ArkMechTeamSlot techpriestSlot)
        {
            if (techpriestData == null || techpriestSlot == null)
            {
                yield break;
            }

            yield return TimeManager.LaunchCoroutine(techpriestData.SpawnTechpriest(techpriestSlot.transform));

            var model = techpriestData.GetModel();
            if (model == null)
            {
                yield break;
            }

            model.transform.localScale = Vector3.one;
            model.transform.localPosition = Vector3.zero + new Vector3(0, 0.324f, 0);
            model.transform.localEulerAngles = new Vector3(0, 90, 0);
            yield return 0;
            model.Animator.SetTrigger("HUB");
        }

        void IArkMechSector.Leave()
        {
            OnLeaveMenu.Invoke();
        }

        public GameObject GetGameObject() => gameObject;

        public IArkMechWindow GetWindow() => UIArkMechanicus.GetWindow<UIArkMechWindowTeam>();
    }
}
