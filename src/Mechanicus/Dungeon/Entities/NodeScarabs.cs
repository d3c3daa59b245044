using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Config;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// A swarm of scarabs acting as one unit. Each scarab has its own model; a scarab whose share
    /// of the health is gone is removed from the swarm, and reinforcements bring scarabs back up
    /// to the full swarm.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeScarabs : NodeNecron<NodeScarabsData, NecronScarabs, NodeScarabs> {

        /// <summary>
        /// One model per scarab of a full swarm, in the order scarabs die: the last alive is the
        /// first to go.
        /// </summary>
        [SerializeField] private List<GameObject> scarabModels = new List<GameObject>();

        public override void RefreshSearch() {
            base.RefreshSearch();
            Search.NodeScarabs.Add(this);
        }

        protected override void Despawn() {
            base.Despawn();
            Search.NodeScarabs.Remove(this);
        }

        /// <summary>
        /// The scarabs still shown in the swarm.
        /// </summary>
        public int GetScarabsCount() {
            int count = 0;
            foreach (GameObject model in scarabModels) {
                if (model != null && model.activeSelf) {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The model of the index-th scarab shown, or null past the last one.
        /// </summary>
        public GameObject GetScarabModel(int index) {
            int current = 0;
            foreach (GameObject model in scarabModels) {
                if (model == null || !model.activeSelf) {
                    continue;
                }
                if (current == index) {
                    return model;
                }
                current++;
            }
            return null;
        }

        /// <summary>
        /// Hides the scarabs the health no longer covers: the scarab at index i is dead when
        /// i * scarabHealth reaches the health.
        /// </summary>
        public void RemoveDeadScarabs() {
            int health = data.life.Get(EntityLife.TYPE.HEALTH);
            for (int i = GetScarabsCount() - 1; i >= 0; i--) {
                if (i * data.scarabHealth < health) {
                    break;
                }
                GameObject model = GetScarabModel(i);
                if (model != null) {
                    model.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Brings back up to nb scarabs, never past the full swarm, and gives the swarm their
        /// health. Returns how many came back.
        /// </summary>
        public int AddScarabs(int nb) {
            int added = 0;
            int max = Mathf.Min(scarabModels.Count, BattleGameplayConfig.NB_MAX_SCARABS);
            foreach (GameObject model in scarabModels) {
                if (added >= nb || GetScarabsCount() >= max) {
                    break;
                }
                if (model == null || model.activeSelf) {
                    continue;
                }
                model.SetActive(true);
                added++;
            }

            if (added > 0) {
                int health = data.life.Get(EntityLife.TYPE.HEALTH);
                int target = Mathf.Min(GetScarabsCount() * data.scarabHealth, data.life.GetMax(EntityLife.TYPE.HEALTH));
                data.life.Increase(EntityLife.TYPE.HEALTH, target - health);
            }
            return added;
        }
    }
}
