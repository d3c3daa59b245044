using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Buffs
{
    /// <summary>
    /// Servoskull repair effect that raises the physical and energy armour maximums through two
    /// child effects.
    /// </summary>
    public class BuffServoskullRepair : Buff, IBuffSingleton
    {
        [SerializeField]
        private int nbArmorPhys;
        [SerializeField]
        private int nbArmorEner;

        /// <summary>
        /// Each repair instance keeps its own child effect of each kind, built from its own values.
        /// </summary>
        private BuffUpdateArmorEnergicalMax buffArmorEnergetic;
        private BuffUpdateArmorPhysicalMax buffArmorPhysic;

        public int GetNbArmorPhys()
        {
            return nbArmorPhys;
        }
        public int GetNbArmorEner()
        {
            return nbArmorEner;
        }

        /// <summary>
        /// Built once per instance and cached, using this instance's nbArmorEner.
        /// </summary>
        public BuffUpdateArmorEnergicalMax GetBuffArmorEnergetic()
        {
            if (buffArmorEnergetic != null)
            {
                return buffArmorEnergetic;
            }

            buffArmorEnergetic = new BuffUpdateArmorEnergicalMax();
            // A turn count of -1 makes the child effect last until it is removed explicitly.
            buffArmorEnergetic.nbTurn = -1;
            buffArmorEnergetic.armorEnergical = nbArmorEner;
            // Both children use the library's repair guid, so they can be found and removed
            // together as one source.
            buffArmorEnergetic.SetGuid(AssetLibrary.Get<BuffLibrary>().buffServoskullRepairGuid);
            return buffArmorEnergetic;
        }

        /// <summary>
        /// Cached in the same way; nbArmorPhys is read on the first call of this instance.
        /// </summary>
        public BuffUpdateArmorPhysicalMax GetBuffArmorPhysic()
        {
            if (buffArmorPhysic != null)
            {
                return buffArmorPhysic;
            }

            buffArmorPhysic = new BuffUpdateArmorPhysicalMax();
            buffArmorPhysic.nbTurn = -1;
            buffArmorPhysic.armorMelee = nbArmorPhys;
            buffArmorPhysic.SetGuid(AssetLibrary.Get<BuffLibrary>().buffServoskullRepairGuid);
            return buffArmorPhysic;
        }

        /// <summary>
        /// The children are not cloned; each clone builds its own on first request.
        /// </summary>
        public override object Clone()
        {
            var buff = base.Clone() as BuffServoskullRepair;
            buff.nbArmorPhys = nbArmorPhys;
            buff.nbArmorEner = nbArmorEner;
            buff.buffArmorEnergetic = null;
            buff.buffArmorPhysic = null;
            return buff;
        }
    }
}
