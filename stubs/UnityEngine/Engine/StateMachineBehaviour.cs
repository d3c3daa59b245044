// Stand-in for the engine's StateMachineBehaviour and AnimatorStateInfo (UnityEngine): the script placed on a state of an animator, with the messages of the state's life; nothing plays states here, so the messages come only from whoever calls them.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
