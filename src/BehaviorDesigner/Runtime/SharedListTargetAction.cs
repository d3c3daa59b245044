using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Mechanicus;

namespace BehaviorDesigner.Runtime {
    /// <summary>
    /// Behaviour tree variable holding the target actions found by a GetTargets task, for the
    /// Select tasks to choose from.
    /// </summary>
    [Serializable]
    public class SharedListTargetAction : SharedVariable<List<TargetAction> > {
    }
}
