// Stand-in for the behaviour-tree library's TaskStatus (BehaviorDesigner.Runtime.Tasks): what a task answers when ticked.
namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive = 0,
        Failure = 1,
        Success = 2,
        Running = 3
    }
}
