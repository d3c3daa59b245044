using System.Collections;
using Mechanicus.Data;
using UnityEngine;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Saves;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Libraries;
using Mechanicus.Config;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Vfxs;

namespace Mechanicus.ArkMechanicus
{
    /// <summary>
    /// Ark Mech secteur Customization
    /// </summary>
    public class ArkMechSectorCustomization : MonoBehaviour, IArkMechSector {

        public GameObject techpriestSlot;

        private CustomizationTechpriestModel model;
        
        [SerializeField, Sirenix.OdinInspector.DrawWithUnity, FMODUnity.EventRef]
        private string fmodAmbianceEvent;
        private ZenveVik.Utils.Fmod.FmodEventInstance ambiance;

        private void OnDisable()
        {
            if(ambiance != null)
                ambiance.Stop(2f);
        }

        [SerializeField] private VFX prefabVfxLevelUp;

        #region MONO

        IEnumerator IArkMechSector.Init()
        {
            ambiance = new ZenveVik.Utils.Fmod.FmodEventInstance(fmodAmbianceEvent);

            yield break;
        }

        bool IArkMechSector.IsEnable()
        {
            return GetGameObject().activeInHierarchy;
        }

        void IArkMechSector.Select()
        {
#if UNITY_EDITOR
            if (SaveManager.Get().dataArk.tutorials.sequences.ContainsKey($"tuto_customization"))
                SaveManager.Get().dataArk.tutorials.sequences[$"tuto_customization"] = false;
#endif

            UI.UITutoStoryManager.Instance.TryOpen(UI.UITutoStoryManager.POSITION.MIDDLE,
                AssetLibrary.Get<StoryLibrary>().tutoHubCustomization.messages,
                SaveManager.Get().dataArk.story.tutoHubCustomization);

            ambiance.Start();
            
            UIArkMechWindowCustomization customizationWindow = GetWindow() as UIArkMechWindowCustomization;
            if (customizationWindow == null) return;

            TechpriestData techpriestData =
                SaveManager.Get().dataArk.team.techpriestsData[customizationWindow.techpriestIndex];
            StartCoroutine(Spawn(techpriestData, techpriestSlot.transform));
        }

        private IEnumerator Spawn(TechpriestData techpriestData, Transform techpriestSlot)
        {
            model = techpriestData.GetModel();

            model.transform.SetParent(techpriestSlot);
            model.transform.localScale = Vector3.one;
            model.transform.localPosition = Vector3.zero;
            model.transform.localEulerAngles = new Vector3(0f, 90f, 0f);

            yield return 0;

            techpriestData.RefreshModels();
        }

        public IEnumerator LevelUp()
        {
            model.Animator.SetTrigger("HUB_Praying");
            model.gameObject.SafePlayOneShotAttached("event:/ANIMATIONS_PERSONNAGES/TECHPRIEST_1_a_6/M_Anim_TP_HUB_Discipline_Validation_Skill");

            yield return new WaitForSeconds(1);
            
            VFXManager.Play(VFXManager.Get<VFX>(prefabVfxLevelUp),
                model.transform.position,
                Vector3.up);
        }

        void IArkMechSector.Leave()
        {
#if UNITY_EDITOR
            if (SaveManager.Get().dataArk.tutorials.sequences.ContainsKey($"tuto_customization"))
                SaveManager.Get().dataArk.tutorials.sequences[$"tuto_customization"] = false;
#endif
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }

        public IArkMechWindow GetWindow()
        {
            return UIArkMechanicus.GetWindow<UIArkMechWindowCustomization>();
        }

        #endregion
    }
}
