/*
 * Plays animation sound objects as one-shot FMOD events attached to this game object.
 * Techpriest-specific sound objects use the owning node's xenarite index to choose their event
 * name.
 */
using System;
using Mechanicus.Utils;
using ZenveVik.Utils;
using ZenveVik.Utils.Fmod;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities
{
    public class NodeXenariteTechpriestSfx : MonoBehaviour
    {
        /// <summary>
        /// Returns silently when no parent NodeXenariteTechpriest exists or when the object is not
        /// an IFmodSoundObject.
        /// </summary>
        public void TriggerSoundEvent(UnityEngine.Object obj) {
            NodeXenariteTechpriest node = GetComponentInParent<NodeXenariteTechpriest>();
            if (node == null)
            {
                return;
            }
            IFmodSoundObject fmodSoundObject = obj as IFmodSoundObject;
            if (fmodSoundObject == null)
            {
                return;
            }

            // The more specific type is checked second. For a FmodTechpriestSoundObject, the
            // node's index of 0 or 1 selects the event name, and every other sound object uses its
            // plain event name.
            FmodTechpriestSoundObject techoFmodSoundObject = obj as FmodTechpriestSoundObject;
            if (techoFmodSoundObject == null)
            {
                gameObject.SafePlayOneShotAttached(fmodSoundObject.GetFmodEventName());    
            }
            else
            {
                gameObject.SafePlayOneShotAttached(techoFmodSoundObject.GetFmodEventName(node.GetXenariteIndex()));
            }
            
        }
    }
}
