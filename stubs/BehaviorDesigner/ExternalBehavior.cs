// Stand-in for the behaviour-tree library's tree assets (BehaviorDesigner.Runtime): ExternalBehavior holds a tree (its root
// task and its variables) that BehaviorTree components run; each component runs its own copy of the tasks.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class ExternalBehavior : ScriptableObject
    {
        Task rootTask;
        readonly List<SharedVariable> variables = new List<SharedVariable>();

        /// <summary>The root of the tree that components copy.</summary>
        public Task RootTask
        {
            get { return rootTask; }
            set { rootTask = value; }
        }

        public SharedVariable GetVariable(string name)
        {
            foreach (SharedVariable variable in variables)
                if (variable.Name == name)
                    return variable;
            return null;
        }

        /// <summary>Adds the variable under this name, or replaces the one of that name.</summary>
        public void SetVariable(string name, SharedVariable item)
        {
            if (item == null)
                return;
            item.Name = name;
            SharedVariable old = GetVariable(name);
            if (old != null)
                variables[variables.IndexOf(old)] = item;
            else
                variables.Add(item);
        }

        public void SetVariableValue(string name, object value)
        {
            SharedVariable variable = GetVariable(name);
            if (variable != null)
                variable.SetValue(value);
            else
                Debug.LogWarning("No variable named " + name + " in " + this.name);
        }

        public List<SharedVariable> GetAllVariables()
        {
            return new List<SharedVariable>(variables);
        }
    }

    public class ExternalBehaviorTree : ExternalBehavior
    {
    }
}
