/*
 * Base for a skill-tree node that its branch binds to a tree, the branch and one save entry.
 * AddPointSpent increments the entry and calls the single OnValueChanged handler, which the branch
 * sets to its Refresh. Refresh then calls UpdateState, raising OnChanged for every callback added
 * through Listen. Initialize drops earlier Listen callbacks, so listeners must register
 * afterwards.
 */
using System;
using Sirenix.OdinInspector;

namespace Mechanicus.Data.Customizations
{
    public abstract class SkillTreeNode
    {
        private SkillTree skillTree;
        private SkillTreeBranch skillTreeBranch;

        private SkillTreeNodeData data;

        [NonSerialized]
        [ReadOnly, ShowInInspector]
        public bool unlocked;

        event Action OnValueChanged;
        event Action OnChanged;

        public SkillTreeNodeData GetData()
        {
            return data;
        }

        public void SetOnValueChanged(Action action)
        {
            // Assignment, not +=: only the latest handler is kept.
            OnValueChanged = action;
        }

        public void Listen(Action action)
        {
            OnChanged += action;
        }

        public virtual void Initialize(SkillTree skillTree, SkillTreeBranch skillTreeBranch,
            SkillTreeNodeData data)
        {
            this.skillTree = skillTree;
            this.skillTreeBranch = skillTreeBranch;
            this.data = data;
            OnChanged = null;
        }

        public SkillTreeBranch GetSkillBranch()
        {
            return skillTreeBranch;
        }

        protected void AddPointSpent()
        {
            GetData().pointSpent++;
            OnValueChanged?.Invoke();
        }

        public int GetSpentPoint()
        {
            return GetData().pointSpent;
        }

        public void UpdateState()
        {
            OnChanged?.Invoke();
        }
    }

    public class SkillTreeNodeData
    {
        public int pointSpent;
        public SLOT chosenSlot;
    }
}
