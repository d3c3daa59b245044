/*
 * Trigger-area data that adds a task, a UI flag and the interactive objects to fire. Setup finds
 * the AreaTriggerAll node on this object or a child and passes itself to that node's data.
 */
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
    public class AreaTriggerAllDataMb : AreaTriggerDataMb, ZenveVik.Interfaces.Triggers.ISetupable
    {
        public ITaskIAreaTriggerTask task;
        public bool deactiveNecronActivityUi;
        /// <summary>
        /// Each entry is expected to carry an INodeInteractive.
        /// </summary>
        [Required, InfoBox("nodeInteractivesToTrigger needs INodeInteractive items", InfoMessageType.Warning)]
        public System.Collections.Generic.List<GameObject> nodeInteractivesToTrigger =
            new System.Collections.Generic.List<GameObject>();
        
        void ZenveVik.Interfaces.Triggers.ISetupable.Setup()
        {
            var node = gameObject.GetComponentInChildren<AreaTriggerAll>();
            // A missing node leaves its data unset, with no warning.
            if (node == null)
            {
                return;
            }
            
            node.data.Setup(this);
        }

        GameObject ZenveVik.Interfaces.Triggers.ISetupable.gameObject => base.gameObject;
    }
}
