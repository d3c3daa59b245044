/*
 * Ground-trap trigger data bound to an explicitly assigned AreaTriggerGroundTrap scene object, not
 * one searched among children. In edit mode it keeps its own position on that node.
 */
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Entities
{
    public class AreaTriggerGroundTrapDataMb : AreaTriggerDataMb, ZenveVik.Interfaces.Triggers.ISetupable
    {
        [Required(InfoMessageType.Error)]
        [SerializeField, BoxGroup("Node", true, false, 0)]
        [SceneObjectsOnly]
        [OnValueChanged("OnNodeChanged")]
        [HideLabel]
        protected AreaTriggerGroundTrap node;

        void OnNodeChanged()
        {
            if (this.node == null)
            {
                return;
            }
            
            this.transform.position = this.node.transform.position;
        }

        /// <summary>
        /// Runs on each inspector draw. Outside play mode it snaps the transform again, so moving
        /// the node drags this object along.
        /// </summary>
        [OnInspectorGUI]
        protected virtual void OnInspectorGUI()
        {
            if (Application.isPlaying == false)
            {
                OnNodeChanged();
            }
        }
        
        void ZenveVik.Interfaces.Triggers.ISetupable.Setup()
        {
            // Logs the object's name and skips setup when no node is assigned.
            if (node == null)
            {
                Debug.LogWarning($"{this.gameObject.name} needs a AreaTriggerGroundTrap!");
                return;
            }
            
            this.node.data.Setup(this);
        }

        GameObject ZenveVik.Interfaces.Triggers.ISetupable.gameObject => base.gameObject;
    }
}
