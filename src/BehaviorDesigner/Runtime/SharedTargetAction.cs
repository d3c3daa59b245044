using System;
using BehaviorDesigner.Runtime.Mechanicus;

namespace BehaviorDesigner.Runtime {
    /// <summary>
    /// Behaviour tree variable holding one chosen target action, written by the Select tasks and
    /// read by the skill actions.
    /// </summary>
    [Serializable]
    public class SharedTargetAction : SharedVariable<TargetAction> {
    }
}
