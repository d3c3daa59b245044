/*
 * Runtime side of one skill-tree branch, plus the save-data classes behind it. Initialize binds
 * SkillTreeBranch to a tree and a SkillTreeBranchData, gives each node the save entry at its own
 * index, and registers Refresh as that node's change handler. Spending a point on a node therefore
 * calls Refresh. Refresh recomputes which nodes are unlocked and which equipment slots are taken,
 * then notifies each node and the branch's OnUpdated listeners. SkillTreeData holds one
 * SkillTreeBranchData per branch index, and each of those holds one SkillTreeNodeData per node
 * index, both created on demand.
 */
using System;
using System.Collections.Generic;
using ZenveVik.Platform;
using InspectorAttributes;
using JetBrains.Annotations;
using Mechanicus.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Saves;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Customizations
{
    [HideReferenceObjectPicker]
    public class SkillTreeBranch
    {
        private SkillTree skillTree;
        /// <summary>
        /// Save entry for this branch, set only by Initialize; IsFullUnlocked reads it directly, so
        /// it must not be called before Initialize.
        /// </summary>
        private SkillTreeBranchData data;

        SkillTreeBranchData GetData()
        {
            return data;
        }

        [NodeStyleGroup(3, "Description", 0)]
        public SkillTree.TYPE skillType;

        [NodeStyleGroup(3, "Description", 0)]
        public Sprite branchImage;

        [NodeStyleGroup("Description", 0)]
        public Sprite branchCategoryImage;

        [NodeStyleGroup("Description", 0)]
        public Sprite branchCategoryBackground;

        [HideInInspector]
        public string branchName = "A";

        [HideInInspector]
        public string branchDescription = "A";

        [NonSerialized]
        public Action OnUpdated;

        /// <summary>
        /// Initialize hands this same dictionary instance to every equipment node, so all of them
        /// share one map from slot to blueprints.
        /// </summary>
        [NodeStyleGroup("Description", 0)]
        public Dictionary<SLOT, List<Blueprint>> branchEquipments = new Dictionary<SLOT, List<Blueprint>>();

        /// <summary>
        /// Order matters: Refresh unlocks each node based on the one before it, and node i is bound
        /// to save entry i.
        /// </summary>
        public List<SkillTreeNode> nodes = new List<SkillTreeNode>();

        /// <summary>
        /// Sums the points of all nodes; each node reads its bound save entry, so this needs
        /// Initialize first.
        /// </summary>
        public int TotalPointSpent
        {
            get
            {
                int total = 0;
                foreach (var node in nodes)
                {
                    total += node.GetSpentPoint();
                }

                return total;
            }
        }

        /// <summary>
        /// Subscribers to OnUpdated must attach after this call, because it clears any left from an
        /// earlier binding before the first Refresh.
        /// </summary>
        public void Initialize([NotNull] SkillTree skillTree, [NotNull] SkillTreeBranchData data)
        {
            this.skillTree = skillTree;
            this.data = data;

            // With no node list the method stops here, so OnUpdated is left as it was and Refresh
            // does not run.
            if (nodes == null)
            {
                return;
            }

            for (int i = 0; i < nodes.Count; i++)
            {
                // GetNodeData pads the save list as needed, so a branch with more nodes than saved
                // entries gets fresh zero-point entries.
                nodes[i].Initialize(skillTree, this, GetData().GetNodeData(i));

                var v = nodes[i] as SkillTreeNodeEquipment;
                if (v != null)
                {
                    v.equipments = branchEquipments;
                }

                // Replaces any earlier handler on the node rather than adding one, so
                // re-initializing does not stack Refresh calls.
                nodes[i].SetOnValueChanged(Refresh);
            }

            OnUpdated = null;
            Refresh();
        }

        /// <summary>
        /// Recomputes derived state for all nodes and raises OnUpdated; runs after Initialize and
        /// whenever a node spends a point.
        /// </summary>
        public void Refresh()
        {
            if (nodes == null)
            {
                return;
            }

            // Collected once before the loop, so every equipment node receives the same list,
            // including the slot it chose itself.
            var usedSlots = GetUsedSlots();
            for (int i = 0; i < nodes.Count; i++)
            {
                // The first node is always open; a later node opens only once the node before it
                // has at least one point. Example: spent points 2, 0, 0 give unlocked true, true,
                // false.
                if (i < 1 || nodes[i - 1].GetSpentPoint() > 0)
                {
                    nodes[i].unlocked = true;
                }
                else
                {
                    nodes[i].unlocked = false;
                }

                if (nodes[i] is SkillTreeNodeEquipment v)
                {
                    v.SetUsedSlots(usedSlots);
                }

                // Fires the node's own listeners after unlocked has been set, so they read the new
                // value.
                nodes[i].UpdateState();
            }

            OnUpdated?.Invoke();
        }

        /// <summary>
        /// Only the XENARITE type is gated: it needs the platform to report the Heretek DLC as
        /// owned and the save setting for it to be on. Every other type returns true.
        /// </summary>
        public bool IsAvailable()
        {
            switch (skillType)
            {
                case SkillTree.TYPE.XENARITE:
                {
                    if (Platform.Get().HasDlc(DlcConfig.DLC_HERETECK) == false
                        || SaveManager.Get().dataArk.Settings.HeretekDlc == false)
                    {
                        return false;
                    }

                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Slot of each equipment node that has one chosen, in node order; two nodes choosing the
        /// same slot yield it twice.
        /// </summary>
        List<SLOT> GetUsedSlots()
        {
            var result = new List<SLOT>();
            foreach (var node in nodes)
            {
                if (node is SkillTreeNodeEquipment)
                {
                    var n = node as SkillTreeNodeEquipment;
                    if (n.IsSlotChosen())
                    {
                        result.Add(n.GetChosenSlot());
                    }
                }
            }

            return result;
        }

        public List<Skill> GetUnlockedSkills()
        {
            var result = new List<Skill>();
            foreach (var node in nodes)
            {
                if (node is SkillTreeNodeSkill && node.GetSpentPoint() > 0)
                {
                    result.Add((node as SkillTreeNodeSkill).GetSkillRef());
                }
            }

            return result;
        }

        /// <summary>
        /// Concatenates whatever every equipment node returns, with no check on spent points here.
        /// </summary>
        public List<Blueprint> GetUnlockedEquipments()
        {
            var result = new List<Blueprint>();
            foreach (var node in nodes)
            {
                if (node is SkillTreeNodeEquipment)
                {
                    result.AddRange((node as SkillTreeNodeEquipment).GetUnlockedEquipments());
                }
            }

            return result;
        }

        public bool IsFullUnlocked()
        {
            return data.IsFullUnlocked();
        }
    }

    /// <summary>
    /// Save record for one branch: a list of node entries indexed like SkillTreeBranch.nodes.
    /// </summary>
    public class SkillTreeBranchData
    {
        [SerializeField]
        private List<SkillTreeNodeData> data;

        /// <summary>
        /// List.Contains on a class with no equality override compares references, so this is true
        /// only when the node is bound to an entry object held in this list.
        /// </summary>
        public bool HasSkillNode(SkillTreeNodeSkill skillNode)
        {
            if (data == null)
            {
                return false;
            }

            return data.Contains(skillNode.GetData());
        }

        /// <summary>
        /// Appends empty entries until the list reaches index, so index 3 on an empty list adds
        /// four entries and returns the last. A negative index returns a new entry that is not
        /// stored, so changes to it are not kept.
        /// </summary>
        public SkillTreeNodeData GetNodeData(int index)
        {
            if (data == null)
            {
                data = new List<SkillTreeNodeData>();
            }

            if (index >= 0 && data.Count <= index)
            {
                while (data.Count <= index)
                {
                    data.Add(new SkillTreeNodeData());
                }
            }

            if (index < 0)
            {
                return new SkillTreeNodeData();
            }

            if (data == null || data.Count <= index || index < 0)
            {
                return new SkillTreeNodeData();
            }

            return data[index];
        }

        public bool HasSkillUnlocked()
        {
            if (data == null)
            {
                return false;
            }

            foreach (var d in data)
            {
                if (d.pointSpent > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Every entry must have at least one point. A null list gives false, but an existing empty
        /// list gives true because the loop never runs.
        /// </summary>
        public bool IsFullUnlocked()
        {
            if (data == null)
            {
                return false;
            }

            foreach (var d in data)
            {
                if (d.pointSpent == 0)
                {
                    return false;
                }
            }

            return true;
        }
    }

    public class SkillTreeData
    {
        [SerializeField]
        private List<SkillTreeBranchData> data;

        [SerializeField]
        private int slotPoints;

        /// <summary>
        /// Same on-demand growth as GetNodeData: missing entries up to index are appended, and a
        /// negative index gets an unstored new entry.
        /// </summary>
        public SkillTreeBranchData GetBranchData(int index)
        {
            if (data == null)
            {
                data = new List<SkillTreeBranchData>();
            }

            if (index >= 0 && data.Count <= index)
            {
                while (data.Count <= index)
                {
                    data.Add(new SkillTreeBranchData());
                }
            }

            if (index < 0)
            {
                return new SkillTreeBranchData();
            }

            return data[index];
        }

        public int GetNbFullUnlockedBranches()
        {
            if (data == null)
            {
                return 0;
            }

            int full = 0;
            foreach (var d in data)
            {
                if (d.IsFullUnlocked())
                {
                    full++;
                }
            }

            return full;
        }

        /// <summary>
        /// When the save's Discipline setting is anything but 1, every node is allowed. At 1, a
        /// node is allowed if no branch here has points yet, or if its own branch already has a
        /// node with points. Once one branch holds points, nodes in branches without any are
        /// refused.
        /// </summary>
        public bool CanBeUnlocked(SkillTreeNode skillNode)
        {
            if (SaveManager.Get().dataArk.Settings.Discipline != 1)
            {
                return true;
            }

            bool canBeUnlocked = true;
            foreach (var d in data)
            {
                if (d.HasSkillUnlocked())
                {
                    canBeUnlocked = false;
                    break;
                }
            }

            if (canBeUnlocked)
            {
                return true;
            }

            foreach (var node in skillNode.GetSkillBranch().nodes)
            {
                if (node.GetData().pointSpent > 0)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
