/*
 * Fills one titled section of the storage list: Initialize sets the label text and colour and the
 * two sprites, then adds one UIBlueprint for each entry. Every entry is forced unlocked and shares
 * the storage's scrollbar. Its begin-drag callback is redirected so that dragging the blueprint
 * actually drags the UIEquipment it holds.
 */
namespace Mechanicus.ArkMechanicus.UI
{
    using System;
    using System.Collections.Generic;
    using ZenveVik.AssetLibrary;
    using I2.Loc;
    using JetBrains.Annotations;
    using Mechanicus.ArkMechanicus.Libraries;
    using Mechanicus.Data.Customizations;
    using TMPro;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public class UIArkMechCustomizationStorageCategory : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI textSectionName;

        [SerializeField]
        private Image imageSection;

        [SerializeField]
        private Image imageBG;

        [SerializeField]
        private UIPrefabContainer blueprintsContainer;

        public UIPrefabContainer UIContainer => this.blueprintsContainer;

        public void Initialize(string categoryName, Color categoryColor, Sprite sprBG, Sprite sprIcon, List<Blueprint> blueprints, Scrollbar scrollbar)
        {
            textSectionName.text = categoryName;
            textSectionName.color = categoryColor;
            imageBG.sprite = sprBG;
            imageSection.sprite = sprIcon;

            // Clearing first means a repeated Initialize replaces the entries; an empty list
            // leaves just the heading.
            blueprintsContainer.Clear();
            foreach (Blueprint blueprint in blueprints)
            {
                UIBlueprint uiBlueprint = UnityEngine.Object.Instantiate<UIBlueprint>(AssetLibrary.Get<UILibrary>().prBlueprint);
                uiBlueprint.scrollbar = scrollbar;
                this.blueprintsContainer.Push(uiBlueprint.transform);
                uiBlueprint.forceUnlock = true;
                uiBlueprint.Initialize(blueprint);
                uiBlueprint.onBeginDrag = new Action<UIBlueprint, PointerEventData>(this.OnBeginDragBlueprint);
            }
        }

        /// <summary>
        /// Handing pointerDrag to the equipment's GameObject makes the EventSystem send the later
        /// drag, end-drag and drop events to that UIEquipment. That is why a slot's OnDrop finds a
        /// UIEquipment on pointerDrag. OnBeginDrag is called by hand because the begin-drag event
        /// already went to the blueprint.
        /// </summary>
        private void OnBeginDragBlueprint(UIBlueprint uiBlueprint, PointerEventData eventData)
        {
            UIEquipment equipment = uiBlueprint.GetEquipment();
            eventData.pointerDrag = equipment.gameObject;
            equipment.OnBeginDrag();
        }
    }
}
