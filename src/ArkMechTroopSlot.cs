/*
 * Shows or hides this slot's target according to whether the saved ark team has unlocked the troop
 * type. For the two Skitarii Vanguard types it also switches the model between the Alpha Primus
 * look and the normal look. The slot can report its tier-1 unlock and return the troop's saved
 * data.
 */
using Mechanicus.Data.Entities;
using Mechanicus.Saves;
using UnityEngine;

public class ArkMechTroopSlot : MonoBehaviour
{
    public EntityDataBase.TYPE type;
    public GameObject target;

    public void Init()
    {
        if (SaveManager.Get().dataArk.team.IsTroopUnlocked(type))
        {
            target.SetActive(true);

            if (type == EntityDataBase.TYPE.SKITARII_VANGUARD || type == EntityDataBase.TYPE.SKITARII_VANGUARD_MELEE)
            {
                // Tier 3 is the point where the Alpha Primus look is used. Below that tier the
                // switch is set back to normal, so the look matches the saved tier each time Init
                // runs.
                if (SaveManager.Get().dataArk.team.IsTroopTierUnlocked(type, 3))
                {
                    target.GetComponentInChildren<NodeSkitariiVanguardAlphaPrimusSwitch>().SetAlphaPrimus();
                }
                else
                {
                    target.GetComponentInChildren<NodeSkitariiVanguardAlphaPrimusSwitch>().SetNormal();
                }
            }
        }
        else
        {
            target.SetActive(false);
        }
        SaveManager.Get().dataArk.team.GetTroop(type);
    }

    public bool IsUnlocked()
    {
        return SaveManager.Get().dataArk.team.IsTroopTierUnlocked(type, 1);
    }

    public Mechanicus.ArkMechanicus.Entities.EntityData GetData()
    {
        return SaveManager.Get().dataArk.team.GetTroop(type);
    }
}
