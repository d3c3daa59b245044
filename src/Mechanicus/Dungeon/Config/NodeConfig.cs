namespace Mechanicus.Dungeon.Config
{
    /// <summary>
    /// Names shared with the unit animators. The value names are used as strings: a TRIGGER is an
    /// animator trigger parameter and an EVENT is an animation event raised on the node, so their
    /// spelling must match the animator assets.
    /// </summary>
    public static class NodeConfig
    {
        public enum TRIGGER
        {
            None,
            Walk,
            Walk_End,
            Action,
            Command,
            Hacking,
            Interract,
            Praying,
            Repair,
            Repaired,
            Attack_Melee,
            Attack_Range,
            Attack_Range_End,
            Hurt_Melee,
            Hurt_Melee_Death,
            Hurt_Range,
            Hurt_Range_Death,
            Hurt_End,
            Pushback,
            Pushback_Death
        }

        public enum EVENT
        {
            None,
            Attack_Hit,
            Attack_Hit_End,
            VFX_Attack_Range
        }

        /// <summary>
        /// The event whose name is eventName, or None when no event has that name.
        /// </summary>
        public static EVENT GetEvent(string eventName)
        {
            if (!string.IsNullOrEmpty(eventName) && System.Enum.TryParse(eventName, false, out EVENT evt))
            {
                return evt;
            }
            return EVENT.None;
        }
    }
}
