using System.Collections;
using ZenveVik.AssetLibrary;
using DG.Tweening;
using Mechanicus.ArkMechanicus.Libraries;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Config;
using Mechanicus.Data;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    /// <summary>
    /// Ark Mech secteur mission
    /// </summary>
    public class ArkMechSectorMission : MonoBehaviour, IArkMechSector {
        
        [SerializeField] private GameObject goCameraContainer;
        [SerializeField] private GameObject goHologram;
        
        [SerializeField, Sirenix.OdinInspector.DrawWithUnity, FMODUnity.EventRef]
        private string fmodAmbianceEvent;
        private ZenveVik.Utils.Fmod.FmodEventInstance ambiance;
        
        [SerializeField, Sirenix.OdinInspector.DrawWithUnity, FMODUnity.EventRef]
        private string mapLoop;
        private ZenveVik.Utils.Fmod.FmodEventInstance mapLoopInstance;

        [SerializeField, Sirenix.OdinInspector.DrawWithUnity, FMODUnity.EventRef]
        private string mapOpen;

        [SerializeField, Sirenix.OdinInspector.DrawWithUnity, FMODUnity.EventRef]
        private string mapClose;

        private void OnDisable()
        {
            if(ambiance != null)
                ambiance.Stop(2f);
            if(mapLoopInstance != null)
                mapLoopInstance.Stop(1f);
        }
        
        #region MONO

        IEnumerator IArkMechSector.Init()
        {
            ambiance = new ZenveVik.Utils.Fmod.FmodEventInstance(fmodAmbianceEvent);
            mapLoopInstance = new ZenveVik.Utils.Fmod.FmodEventInstance(mapLoop);

            yield break;
        }

        bool IArkMechSector.IsEnable()
        {
            return GetGameObject().activeInHierarchy;
        }

        void IArkMechSector.Select()
        {
#if UNITY_EDITOR
            if (SaveManager.Get().dataArk.tutorials.sequences.ContainsKey($"tuto_mission"))
                SaveManager.Get().dataArk.tutorials.sequences[$"tuto_mission"] = false;
#endif

            ambiance.Start();
        }

        void IArkMechSector.Leave()
        {
#if UNITY_EDITOR
            if (SaveManager.Get().dataArk.tutorials.sequences.ContainsKey($"tuto_mission"))
                SaveManager.Get().dataArk.tutorials.sequences[$"tuto_mission"] = false;
#endif
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }

        public IArkMechWindow GetWindow()
        {
            return UIArkMechanicus.GetWindow<UIArkMechWindowMission>();
        }
        
        public void DisplayMissionList(MissionData missionData)
        {
            GetComponentInChildren<HUDArkMechMissionHologram>().Show(missionData);
            gameObject.SafePlayOneShot(mapOpen);
            mapLoopInstance.Start(2f);
        }

        public void HideMissionList()
        {
            GetComponentInChildren<HUDArkMechMissionHologram>().Hide();
            gameObject.SafePlayOneShot(mapClose);
            mapLoopInstance.Stop(1f);
        }

        public void DisplayMissionDeployment(MissionData missionData)
        {
            GetComponentInChildren<HUDArkMechMissionArvusLighter>().Show(missionData);
        }

        public void HideMissionDeployment(bool instant = false)
        {
            GetComponentInChildren<HUDArkMechMissionArvusLighter>().Hide(instant);
        }

        
        public void Launch()
        {
            StartCoroutine(LaunchDelayed());
        }
        
        private IEnumerator LaunchDelayed()
        {
            GetComponentInChildren<HUDArkMechMissionHologram>().ShowHologram();
            goHologram.transform.DOScale(0f, 0.25f).SetEase(Ease.InQuad);
            if (SaveManager.Get().dataArk.currentDeployment.Mission.IsMissionDlcHeretek())
            {
                gameObject.SafePlayOneShot("event:/SFX/M_Sfx_HUB_TRANSITION_apres_validation_MISSION_DLC");
            }
            else
            {
                gameObject.SafePlayOneShot("event:/SFX/M_Sfx_zoom_HUB_apres_validation_MISSION");
                goCameraContainer.transform.DOLocalMoveY(-0.4f, 5f);
                goCameraContainer.transform.DOLocalMoveX(3.3f, 6f);
                goCameraContainer.transform.DOLocalMoveZ(-0.7f, 6f);
                yield return new WaitForSeconds(2f);
            }
            AssetLibrary.Get<ArkSoundLibrary>().ambGeneral.Stop(4);
            UILoading.Instance.GoTo(GameStateConfig.dungeon);
        }
        
  
        #endregion
    }
}
