using System.Collections.Generic;
using JetBrains.Annotations;
using Mechanicus.Data.Customizations;

namespace Mechanicus.ArkMechanicus.Entities {
	/// <summary>
	/// Flat view of a techpriest's skill tree: one Node per tree node with its branch and position,
	/// read from the tree when the model is built or refreshed.
	/// </summary>
	public class SkillTreeModel {
		#region Nested Classes
		/// <summary>
		/// One node of the tree at the last refresh.
		/// </summary>
		public class Node {
			public readonly int branchIndex;
			public readonly int nodeIndex;
			public readonly SkillTreeBranch branch;
			public readonly SkillTreeNode node;

			public bool unlocked;
			public int spentPoint;

			public Node(int branchIndex, int nodeIndex, SkillTreeBranch branch, SkillTreeNode node) {
				this.branchIndex = branchIndex;
				this.nodeIndex = nodeIndex;
				this.branch = branch;
				this.node = node;
				Refresh();
			}

			public bool IsSkill() {
				return node is SkillTreeNodeSkill;
			}

			public bool IsEquipment() {
				return node is SkillTreeNodeEquipment;
			}

			public void Refresh() {
				unlocked = node.unlocked;
				spentPoint = node.GetData() != null ? node.GetSpentPoint() : 0;
			}
		}
		#endregion
		#region Fields
		private readonly SkillTree skillTree;
		private readonly List<Node> nodes = new List<Node>();
		#endregion
		#region Methods
		public SkillTreeModel(SkillTree skillTree) {
			this.skillTree = skillTree;
			Build();
		}

		public SkillTree GetSkillTree() {
			return skillTree;
		}

		/// <summary>
		/// Rebuilds the list from the tree's branches, in branch then node order.
		/// </summary>
		public void Build() {
			nodes.Clear();
			if (skillTree == null || skillTree.branches == null) {
				return;
			}

			for (int b = 0; b < skillTree.branches.Count; b++) {
				SkillTreeBranch branch = skillTree.branches[b];
				if (branch == null || branch.nodes == null) {
					continue;
				}

				for (int n = 0; n < branch.nodes.Count; n++) {
					if (branch.nodes[n] != null) {
						nodes.Add(new Node(b, n, branch, branch.nodes[n]));
					}
				}
			}
		}

		/// <summary>
		/// Re-reads unlock state and points of every node.
		/// </summary>
		public void Refresh() {
			foreach (Node node in nodes) {
				node.Refresh();
			}
		}

		public IEnumerable<Node> GetNodes() {
			return nodes;
		}

		public IEnumerable<Node> GetBranchNodes(int branchIndex) {
			foreach (Node node in nodes) {
				if (node.branchIndex == branchIndex) {
					yield return node;
				}
			}
		}

		[CanBeNull]
		public Node GetNode(int branchIndex, int nodeIndex) {
			foreach (Node node in nodes) {
				if (node.branchIndex == branchIndex && node.nodeIndex == nodeIndex) {
					return node;
				}
			}
			return null;
		}

		[CanBeNull]
		public Node GetNode(SkillTreeNode treeNode) {
			foreach (Node node in nodes) {
				if (node.node == treeNode) {
					return node;
				}
			}
			return null;
		}

		public int GetTotalSpentPoint() {
			int total = 0;
			foreach (Node node in nodes) {
				total += node.spentPoint;
			}
			return total;
		}
		#endregion
	}
}
