/*
 * Shop sector of the ark hub, which owns an ambient FMOD loop and a hologram preview of a default
 * techpriest. Init creates the ambiance instance, and Select starts it and respawns the preview
 * under techpriestContainer with every renderer set to the hologram material. Disabling the object
 * fades the ambiance out over two seconds. Preview tries an equipment customization on the model,
 * and ResetPreview returns the model to its saved look.
 */
using ZenveVik.Utils.Fmod;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Equipments;
using Sirenix.OdinInspector;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace Mechanicus.ArkMechanicus
{
    public class ArkMechSectorShop : MonoBehaviour, IArkMechSector
	{
        public Transform techpriestContainer;
        public Material matHologram;
        public CustomizationTechpriestModel model;

        [SerializeField]
        [DrawWithUnity]
        [FMODUnity.EventRef]
        private string fmodAmbianceEvent;
        private FmodEventInstance ambiance;

        private void OnDisable()
        {
            if (ambiance != null)
            {
                ambiance.Stop(2f);
            }
        }
        IEnumerator IArkMechSector.Init()
        {
            ambiance = new FmodEventInstance(fmodAmbianceEvent);
            yield break;
        }

        bool IArkMechSector.IsEnable() => GetGameObject().activeInHierarchy;

        void IArkMechSector.Select()
        {
            ambiance.Start(1f);

            // Destroys the previous preview so that repeated selections leave a single model.
            if (model != null)
            {
                Destroy(model.gameObject);
            }

            TechpriestData newTechpriest = EntityData.CreateDefault(EntityDataBase.TYPE.TECHPRIEST) as TechpriestData;
            // StartCoroutine runs the spawn synchronously up to its first yield, and the next line
            // reads the model right away.
            StartCoroutine(newTechpriest.SpawnTechpriest(techpriestContainer));
            model = newTechpriest.GetModel();
            model.transform.localPosition = Vector3.zero;
            model.transform.localScale = Vector3.one;
            model.transform.localEulerAngles = Vector3.zero;
            // Every renderer gets the hologram material, replacing the model's own materials.
            foreach (var r in model.GetComponentsInChildren<Renderer>())
            {
                r.material = matHologram;
            }
        }

        public void ShowPreview()
        {
            if (model == null)
            {
                return;
            }
            model.gameObject.SetActive(true);
        }

        public void HidePreview()
        {
            if (model == null)
            {
                return;
            }
            model.gameObject.SetActive(false);
        }

        public void Preview(Dungeon.Data.Equipments.Equipment customizationConfigEquipment)
        {
            // Wraps the equipment in a new instance, initialized against a blank entity, only to
            // read its techpriest-customization behaviour. The first available slot is the one
            // shown.
            Dungeon.Data.Equipments.IEquipment equipment = new EquipmentInstance(customizationConfigEquipment, true);
            equipment.Initialize(EntityEmpty.blank);

            var equipmentBehaviour = equipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();

            model.Show(equipmentBehaviour.GetAvailableSlots().First(), equipmentBehaviour.GetSlotItem(),
                equipmentBehaviour.GetEquipmentType(), equipmentBehaviour.GetEquipmentLevel());
        }

        public void ResetPreview()
        {
            model.ShowSavedModel();
            // The saved look brings back its own materials, so the hologram material is applied
            // again, as in Select.
            foreach (var r in model.GetComponentsInChildren<Renderer>())
            {
                r.material = matHologram;
            }
        }

        void IArkMechSector.Leave()
        { }

        public GameObject GetGameObject() => gameObject;

        public IArkMechWindow GetWindow() => UIArkMechanicus.GetWindow<UIArkMechWindowShop>();
    }
}
