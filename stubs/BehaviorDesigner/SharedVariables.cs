// Stand-in for the behaviour-tree library's built-in shared variable types (BehaviorDesigner.Runtime): bool, int, GameObject
// and list of GameObjects.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [Serializable]
    public class SharedBool : SharedVariable<bool>
    {
    }

    [Serializable]
    public class SharedInt : SharedVariable<int>
    {
    }

    [Serializable]
    public class SharedGameObject : SharedVariable<GameObject>
    {
    }

    [Serializable]
    public class SharedGameObjectList : SharedVariable<List<GameObject>>
    {
        public SharedGameObjectList()
        {
            mValue = new List<GameObject>();
        }
    }
}
