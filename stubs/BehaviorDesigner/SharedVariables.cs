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
        public static implicit operator SharedBool(bool value)
        {
            return new SharedBool { mValue = value };
        }
    }

    [Serializable]
    public class SharedInt : SharedVariable<int>
    {
        public static implicit operator SharedInt(int value)
        {
            return new SharedInt { mValue = value };
        }
    }

    [Serializable]
    public class SharedGameObject : SharedVariable<GameObject>
    {
        public static implicit operator SharedGameObject(GameObject value)
        {
            return new SharedGameObject { mValue = value };
        }
    }

    [Serializable]
    public class SharedGameObjectList : SharedVariable<List<GameObject>>
    {
        public SharedGameObjectList()
        {
            mValue = new List<GameObject>();
        }

        public static implicit operator SharedGameObjectList(List<GameObject> value)
        {
            return new SharedGameObjectList { mValue = value };
        }
    }
}
