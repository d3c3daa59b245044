namespace Mechanicus.ArkMechanicus.Entities {
	/// <summary>
	/// Flat view of a techpriest's skill tree; the hub screens name its Node.
	/// </summary>
	public class SkillTreeModel {
		#region Nested Classes
		/// <summary>
		/// One node of the tree.
		/// </summary>
		public class Node {
		}
		#endregion
	}
}
