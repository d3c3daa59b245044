using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Root of a battle room scene. The room holds one RoomTemplate per layout; the battle plays
    /// on the one chosen with SetTemplate, the others stay inactive.
    /// </summary>
    public class Room : MonoBehaviour
    {
        /// <summary>
        /// Sectors of the campaign; ARKMECHANICUS is the ship itself.
        /// </summary>
        public enum TILESET
        {
            EKROPIS,
            AGROLEKH,
            UBJAO,
            MHELOB,
            NEFTUSK,
            SZAREGON,
            ARKMECHANICUS
        }

        /// <summary>
        /// Size class of a battle room, matched against the rooms of the dungeon map.
        /// </summary>
        public enum TYPE
        {
            SMALL,
            MEDIUM,
            LARGE,
            BOSS
        }

        public TILESET tileset;
        public RoomData roomData;
        public UniqueObjectManager uniqueObjectManager;
        public Cinematic cinematic;
        public Camera dlcHeretekCinematicCamera;
        /// <summary>
        /// Run once the battle is set up, and again after a saved battle is loaded.
        /// </summary>
        public ITaskTriggerable taskAfterInitialization;
        /// <summary>
        /// Run after a saved battle is loaded.
        /// </summary>
        public ITaskTriggerable taskAfterLoading;

        /// <summary>
        /// The layout in play; null until SetTemplate.
        /// </summary>
        [System.NonSerialized]
        public RoomTemplate template;

        /// <summary>
        /// Activates the layout of the template, or the first layout when the room has none of
        /// it, and deactivates the others.
        /// </summary>
        public void SetTemplate(RoomTemplateData.TEMPLATE templateId)
        {
            RoomTemplate[] templates = GetComponentsInChildren<RoomTemplate>(true);
            RoomTemplate chosen = null;
            foreach (RoomTemplate roomTemplate in templates)
            {
                if (roomTemplate.data != null && roomTemplate.data.template == templateId)
                {
                    chosen = roomTemplate;
                    break;
                }
            }
            if (chosen == null && templates.Length > 0)
            {
                chosen = templates[0];
            }

            foreach (RoomTemplate roomTemplate in templates)
            {
                roomTemplate.gameObject.SetActive(roomTemplate == chosen);
            }
            this.template = chosen;
        }

        /// <summary>
        /// As SetTemplate, then keeps in the layout only the deployment areas of the start position;
        /// reinforcement areas stay.
        /// </summary>
        public void SetTemplateDlc(RoomTemplateData.TEMPLATE templateId, AreaSpawnDataMb.START_POSITION startPosition)
        {
            SetTemplate(templateId);
            if (this.template == null)
            {
                return;
            }

            foreach (AreaSpawnDataMb area in this.template.GetComponentsInChildren<AreaSpawnDataMb>(true))
            {
                area.gameObject.SetActive(area.forReinforcement || area.startPosition == startPosition);
            }
        }
    }
}
