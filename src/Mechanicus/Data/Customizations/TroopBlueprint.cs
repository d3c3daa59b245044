/*
 * Asset describing a troop entry: its constraint, type, tier, quality in the 0 to 1 range, cost,
 * the troop data it points to and a prerequisite blueprint. IsUnlocked asks the saved team.
 */
using Mechanicus.Data.Entities;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Customizations
{
    [CreateAssetMenu(menuName = "Config/Customization/TroopBlueprint")]
    public class TroopBlueprint : SerializedScriptableObject
    {
        public Blueprint.CONSTRAINT contraint;

        public EntityDataBase.TYPE type;
        
        public int tier;
        
        [Range(0, 1)]
        public float quality;

        public int cost;

        public EntityControllableDataBase troop;

        public TroopBlueprint requireTroop;

        public bool IsUnlocked()
        {
            return SaveManager.Get().dataArk.team.IsTroopUnlocked(this);
        }
    }
}
