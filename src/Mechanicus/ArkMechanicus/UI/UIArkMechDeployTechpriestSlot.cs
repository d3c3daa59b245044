/*
 * Deploy slot for a techpriest that also shows its avatar. Filling it sets the portrait sprite and
 * material from the techpriest's info; clearing it removes the sprite and makes the portrait
 * transparent.
 */
using DG.Tweening;
using Mechanicus.ArkMechanicus.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechDeployTechpriestSlot : UIArkMechDeployEntitySlot
    {
	    public Image portrait;

        protected override void Clear()
        {
	        base.Clear();
	        portrait.sprite = null;
	        portrait.color  = Color.clear;
        }

	    public override void Populate(EntityData data)
	    {
		    base.Populate(data);
		    // Populate expects a TechpriestData; with any other entity type the cast yields null
		    // and this access fails.
		    portrait.sprite   = (data as TechpriestData).info.avatarEnabled;
		    portrait.material = (data as TechpriestData).info.matAvatar;
		    portrait.color    = Color.white;
        }
    }
}
