using System.Reflection;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Puts a unit in or out of play: an active unit is in the battle (it can act, be targeted and
    /// be hurt), an inactive one waits outside it, as the squad in exploration or the troops not
    /// deployed. The state is the isActive flag of the unit's data.
    /// </summary>
    public class ActionINodeControllableSetActive : ActionItem<INodePlayable>
    {
        private const string ACTIVE_FIELD = "isActive";

        private readonly bool active;

        public ActionINodeControllableSetActive(INodePlayable nodePlayable, bool active) : base(nodePlayable)
        {
            this.active = active;
        }

        public override void ManageGameEffects()
        {
            SetDataActive(item, active);
        }

        /// <summary>
        /// The unit's model is shown or hidden by the tasks that place it.
        /// </summary>
        public override void ManageSteps()
        {
        }

        /// <summary>
        /// Sets the isActive flag of the node's data; false when the data has none. The data of
        /// every kind of unit (and of the awakable traps) carries this flag, but in classes with
        /// no common base, so it is reached by name.
        /// </summary>
        public static bool SetDataActive(INode node, bool active)
        {
            object data = node != null ? node.Data : null;
            if (data == null)
            {
                return false;
            }

            FieldInfo field = data.GetType().GetField(ACTIVE_FIELD, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null || field.FieldType != typeof(bool))
            {
                return false;
            }

            field.SetValue(data, active);
            return true;
        }

        public override string ToString()
        {
            return base.ToString() + " active: " + active;
        }
    }
}
