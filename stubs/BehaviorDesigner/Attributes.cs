// Stand-in for the behaviour-tree library's task attributes (BehaviorDesigner.Runtime.Tasks): the editor category of a task
// and the mark of a field that must be filled in.
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class RequiredFieldAttribute : Attribute
    {
    }
}
