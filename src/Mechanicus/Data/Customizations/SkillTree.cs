using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ZenveVik.Utils;

namespace Mechanicus.Data.Customizations
{
    /// <summary>
    /// The disciplines a techpriest learns from. The library holds the configured tree; each
    /// techpriest works on its own copy (CreateInstance) bound to its saved SkillTreeData.
    /// </summary>
    [Serializable]
    [HideReferenceObjectPicker]
    public class SkillTree
    {
        /// <summary>
        /// Discipline of a branch; NONE marks a branch outside the disciplines.
        /// </summary>
        public enum TYPE
        {
            NONE,
            EXPLORATOR,
            SECUTOR,
            RUNEPRIEST,
            LEXMECHANIC,
            ENGINSEER,
            DOMINUS,
            XENARITE
        }

        public List<SkillTreeBranch> branches = new List<SkillTreeBranch>();

        [NonSerialized]
        private SkillTreeData data;

        /// <summary>
        /// Listeners told after any branch changed, e.g. once a point is spent.
        /// </summary>
        [NonSerialized]
        private Action onChanged;

        /// <summary>
        /// A copy of this tree (nodes and branches, sharing the skill and blueprint assets) bound to
        /// data; a null data starts an empty one.
        /// </summary>
        public SkillTree CreateInstance(SkillTreeData data)
        {
            SkillTree instance = (SkillTree)SerializationUtility.CreateCopy(this);
            instance.Initialize(data ?? new SkillTreeData());
            return instance;
        }

        /// <summary>
        /// Binds branch i to the branch data i of the save and listens to every branch.
        /// </summary>
        public void Initialize([NotNull] SkillTreeData data)
        {
            this.data = data;
            if (branches == null)
            {
                branches = new List<SkillTreeBranch>();
            }

            for (int i = 0; i < branches.Count; i++)
            {
                // Initialize clears the branch's listeners, so this tree listens afterwards.
                branches[i].Initialize(this, data.GetBranchData(i));
                branches[i].OnUpdated += NotifyChanged;
            }
        }

        public SkillTreeData GetData()
        {
            return data;
        }

        public void Listen(Action action)
        {
            onChanged += action;
        }

        public void ClearListener()
        {
            onChanged = null;
        }

        private void NotifyChanged()
        {
            if (onChanged != null)
            {
                onChanged();
            }
        }

        /// <summary>
        /// Branches that can be used with the owned content and the save settings.
        /// </summary>
        public List<SkillTreeBranch> GetAvailableBranches()
        {
            List<SkillTreeBranch> result = new List<SkillTreeBranch>();
            foreach (SkillTreeBranch branch in branches)
            {
                if (branch != null && branch.IsAvailable())
                {
                    result.Add(branch);
                }
            }

            return result;
        }

        /// <summary>
        /// True once every available branch has a point in each of its nodes.
        /// </summary>
        public bool IsFullUnlocked()
        {
            foreach (SkillTreeBranch branch in GetAvailableBranches())
            {
                if (!branch.IsFullUnlocked())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A random node that could take the next point: open, still empty, allowed by the
        /// discipline rule, and able to take it (a skill node below its maximum, an equipment node
        /// with a free slot). Null when there is none.
        /// </summary>
        [CanBeNull]
        public SkillTreeNode GetRandomSkillTreeNodeToUnlock()
        {
            List<SkillTreeNode> candidates = new List<SkillTreeNode>();
            foreach (SkillTreeBranch branch in GetAvailableBranches())
            {
                foreach (SkillTreeNode node in branch.nodes)
                {
                    if (node == null || !node.unlocked || node.GetSpentPoint() > 0)
                    {
                        continue;
                    }

                    if (data != null && !data.CanBeUnlocked(node))
                    {
                        continue;
                    }

                    SkillTreeNodeSkill nodeSkill = node as SkillTreeNodeSkill;
                    if (nodeSkill != null && nodeSkill.CanAddPoint())
                    {
                        candidates.Add(node);
                        continue;
                    }

                    SkillTreeNodeEquipment nodeEquipment = node as SkillTreeNodeEquipment;
                    if (nodeEquipment != null && nodeEquipment.GetAvailableSlots().Count > 0)
                    {
                        candidates.Add(node);
                    }
                }
            }

            return candidates.GetRandom();
        }
    }
}
