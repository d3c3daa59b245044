/*
 * Localisable text for an equipment: a term plus fixed parameters and parameters computed from the
 * linked equipment. Initialize links the equipment, which is null when the linked object is not an
 * IEquipment, and then the dynamic parameters report no value. Parameters are produced lazily each
 * time GetParams is enumerated, and computing them updates the plural value.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Equipments;
using ZenveVik.Utils.I2Localization;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
    public class EquipmentI2LocItem : ILocalizable
    {
        private IEquipment equipment;

        [SerializeField]
        [I2LocTermsPopup]
        private string term;

        [SerializeField]
        private List<I2LocParamValue> termParams;

        [SerializeField]
        private List<EquipmentI2LocDynamicValue> dynamicParams;

        private string valueUsedForPlural;

        public EquipmentI2LocItem()
        {

        }

        public EquipmentI2LocItem(string term, List<I2LocParamValue> termParams, List<EquipmentI2LocDynamicValue> dynamicParams)
        {
            this.term = term;
            this.termParams = termParams;
            this.dynamicParams = dynamicParams;
        }

        void ILocalizable.Initialize(object linkedObject)
        {
            equipment = linkedObject as IEquipment;
        }

        string ILocalizable.GetTerm()
        {
            return term;
        }

        /// <summary>
        /// Fixed parameters come first, then dynamic ones, and a null list is skipped.
        /// </summary>
        IEnumerable<I2LocParamValue> ILocalizable.GetParams()
        {
            if (termParams != null)
            {
                foreach (var param in termParams)
                {
                    yield return param;
                }
            }

            if (dynamicParams != null)
            {
                foreach (var param in dynamicParams)
                {
                    // Each dynamic parameter that finds a value overwrites the plural value. The
                    // last one wins, and the plural value is current only after enumeration has
                    // finished.
                    yield return param.GetDynamicParam(equipment, ref valueUsedForPlural);
                }
            }
        }

        string ILocalizable.ValueUseForPlural
        {
            get
            {
                return valueUsedForPlural;
            }

            set
            {
                valueUsedForPlural = value;
            }
        }
    }
}
