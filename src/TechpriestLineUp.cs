/*
 * Dresses a row of techpriest models so that each one shows a different customization variant.
 * Each model is initialized, then dressed according to its position in the list. Every Show call
 * uses EQUIPMENT.NONE at LVL_1. Head, arms, torso and legs are set for indices 0 to 6; later
 * entries are initialized but get no Show calls.
 */
using System.Collections.Generic;
using Mechanicus.Data.Customizations;
using UnityEngine;
using Data = Mechanicus.Data;

public class TechpriestLineUp : MonoBehaviour
{
    public List<CustomizationTechpriestModel> techpriests;

    // Use this for initialization
    private void Start()
    {
        // The list must be assigned and hold no null entries, or Initialize throws on the first
        // missing model.
        for (int i = 0; i < techpriests.Count; i++)
        {
            CustomizationTechpriestModel t = techpriests[i];
            // Runs before any Show call on the same model, so each model is set up before it is
            // dressed.
            t.Initialize();
            // The switch uses list position, so reordering the inspector list changes which
            // variant each model wears.
            switch (i)
            {
                // Index 0 shows the DEFAULT item in all four slots.
                case 0:
                    // Each Show passes one slot, the item for it, no equipment and level 1; the
                    // four calls cover head, arms, torso and legs in that order.
                    t.Show(Data.Customizations.SLOT.HEAD, Data.Customizations.SLOT_ITEM.DEFAULT,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.ARMS, Data.Customizations.SLOT_ITEM.DEFAULT,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.TORSO, Data.Customizations.SLOT_ITEM.DEFAULT,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.LEGS, Data.Customizations.SLOT_ITEM.DEFAULT,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    break;
                // Index 1 shows item A in all four slots.
                case 1:
                    t.Show(Data.Customizations.SLOT.HEAD, Data.Customizations.SLOT_ITEM.A,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.ARMS, Data.Customizations.SLOT_ITEM.A,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.TORSO, Data.Customizations.SLOT_ITEM.A,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.LEGS, Data.Customizations.SLOT_ITEM.A,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    break;
                // Index 2 shows item B in all four slots.
                case 2:
                    t.Show(Data.Customizations.SLOT.HEAD, Data.Customizations.SLOT_ITEM.B,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.ARMS, Data.Customizations.SLOT_ITEM.B,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.TORSO, Data.Customizations.SLOT_ITEM.B,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.LEGS, Data.Customizations.SLOT_ITEM.B,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    break;
                // Index 3 shows item C in all four slots.
                case 3:
                    t.Show(Data.Customizations.SLOT.HEAD, Data.Customizations.SLOT_ITEM.C,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.ARMS, Data.Customizations.SLOT_ITEM.C,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.TORSO, Data.Customizations.SLOT_ITEM.C,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.LEGS, Data.Customizations.SLOT_ITEM.C,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    break;
                // Index 4 shows item D in all four slots.
                case 4:
                    t.Show(Data.Customizations.SLOT.HEAD, Data.Customizations.SLOT_ITEM.D,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.ARMS, Data.Customizations.SLOT_ITEM.D,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.TORSO, Data.Customizations.SLOT_ITEM.D,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.LEGS, Data.Customizations.SLOT_ITEM.D,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    break;
                // Index 5 shows item E in all four slots.
                case 5:
                    t.Show(Data.Customizations.SLOT.HEAD, Data.Customizations.SLOT_ITEM.E,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.ARMS, Data.Customizations.SLOT_ITEM.E,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.TORSO, Data.Customizations.SLOT_ITEM.E,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.LEGS, Data.Customizations.SLOT_ITEM.E,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    break;
                // Index 6 shows item F on head, arms and torso.
                case 6:
                    t.Show(Data.Customizations.SLOT.HEAD, Data.Customizations.SLOT_ITEM.F,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.ARMS, Data.Customizations.SLOT_ITEM.F,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    t.Show(Data.Customizations.SLOT.TORSO, Data.Customizations.SLOT_ITEM.F,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    // The legs at index 6 use item A, so this model pairs F on the upper body with
                    // A legs.
                    t.Show(Data.Customizations.SLOT.LEGS, Data.Customizations.SLOT_ITEM.A,
                        Data.Customizations.EQUIPMENT.NONE, Data.Customizations.EQUIPMENT_LEVEL.LVL_1);
                    break;
            }
        }
    }
}
