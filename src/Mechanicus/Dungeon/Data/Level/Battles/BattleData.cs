/*
 * Plain state of one battle: the room template and room data, the battle manager state, whether a
 * canticle has been chosen, and a canticle list that starts empty.
 */
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Entities;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Level.Battles
{
    [SerializeField]
    public class BattleData
    {
        public RoomTemplateData.TEMPLATE template;
        public BattleManager.STATE state;
        public RoomData roomData;
        public bool canticleChoose;
        public List<Canticle> canticles = new List<Canticle>();
    }
}
