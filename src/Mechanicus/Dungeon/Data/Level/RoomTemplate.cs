using UnityEngine;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// One layout of a battle room in its scene: the objects under it are the layout's units,
    /// props and areas, and data says when it is met and what its battle asks. The room keeps
    /// the layout in play active and the others inactive.
    /// </summary>
    public class RoomTemplate : MonoBehaviour
    {
        public RoomTemplateData data = new RoomTemplateData();

        public RoomTemplateData.TEMPLATE GetTemplate()
        {
            return this.data != null ? this.data.template : RoomTemplateData.TEMPLATE.TEMPLATE_1;
        }
    }
}
