/*
 * Base for entities that can be controlled, exposing their node and size through
 * IEntityControllable. A small serializable class pairs a behavior tree asset with a localized
 * description term from the Units category.
 */
using System;
using BehaviorDesigner.Runtime;
using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

[Serializable]
public class EntityControllableBehaviorInfo
{
	[Sirenix.OdinInspector.AssetsOnly]
	public ExternalBehaviorTree behaviorTree;
	[I2.Loc.TermsPopup("Units/")]
	public String description = String.Empty;
}

namespace Mechanicus.Data.Entities
{
	public abstract class EntityControllable<T, U> : Entity<T, U>, IEntityControllable where T : EntityControllableDataBase where U : Component, INodeControllable
	{
        /// <summary>
        /// Hidden in the inspector when IsMechanicus returns true, which is for entities that
        /// implement IEntityMechanicus.
        /// </summary>
        [Sirenix.OdinInspector.HideIf("IsMechanicus")]
		[InspectorAttributes.AwakeLevelForLD]
		public AWAKE_LEVEL awakeLevel;
        
		protected override void SetupEntity()
		{
		}
		
		INodeControllable IEntityControllable.GetNodeControllable() => this.Node;
        
		/// <summary>
		/// Size comes from the referenced data asset, not from the scene node.
		/// </summary>
		Int32 IEntityControllable.GetSize() => this.refData.size;
        
        private Boolean IsMechanicus()
        {
            if (this is IEntityMechanicus)
            {
                return true;
            }

            return false;
        }
	}
}
