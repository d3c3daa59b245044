/*
 * Asset library of references for dungeon exploration: the door prefab, pointer previews for the
 * tech priest and Necron units, cost icon widgets and one icon object per room kind. It only holds
 * references and creates nothing itself.
 */
using Mechanicus.Dungeon.Entities;
using ZenveVik.AssetLibrary;
using UnityEngine;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Data.Libraries
{
    [ScriptExecutionAttribute(-9999)]
    public class ExplorationLibrary : AssetLibrary
    {
        [Header("Door")]
        public GameObject prefabDoor;

        [Header("Tech Priest")]
        public NodeDungeonPointerPreview hudTechpriestPreview;

        [Header("Necron Warriors")]
        public NodeNecronWarrior nodeNecronWarriorRef;
        public NodeNecronLord nodeNecronLordRef;
        public NodeDungeonPointerPreview hudNecronPreview;
        public NodeDungeonPointerPreview hudNecronLordPreview;

        /// <summary>
        /// Numbered icon widgets, one for each resource a disposition can cost.
        /// </summary>
        [Header("Disposition Cost")]
        public UINumberedIcon cognitionPointCost;
        public UINumberedIcon dataCost;
        public UINumberedIcon blackstoneCost;

        [Header("Room Icons")]
        public GameObject roomIcoObjective;
        public GameObject roomIcoMystery;
        public GameObject roomIcoFight;
        public GameObject roomIcoFightLord;
        public GameObject roomIcoCognition;
        public GameObject roomIcoData;
        public GameObject roomIcoXP;
        public GameObject roomIcoHeal;
        public GameObject roomIcoAwakening;
        public GameObject roomIcoGlyph;
    }
}
