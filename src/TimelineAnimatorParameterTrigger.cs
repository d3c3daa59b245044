/*
 * Sets the named trigger on the assigned Animator each time this component is enabled; with no
 * Animator set, it does nothing.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class TimelineAnimatorParameterTrigger : MonoBehaviour
{
    [SerializeField]
    private Animator animator;
    
    [SerializeField]
    private string triggerName;
    
    private void OnEnable()
    {
        if(animator == null) return;
        animator.SetTrigger(triggerName);
    }
}
