/*
 * Each time this object is enabled, calls Begin or End on the dialog depending on the behaviour
 * chosen in the inspector, so the dialog is driven by enabling objects.
 */
using UnityEngine;

// -------------------------------------------------------------------------
public class UIEndingDialogTimeline : MonoBehaviour
{
    private enum BEHAVIOUR
    {
        START,
        END,
    }

    [SerializeField]
    private UIEndingDialog dialog;

    [SerializeField]
    private BEHAVIOUR behaviour;

    // -------------------------------------------------------------------------
    void OnEnable()
    {
        switch (behaviour)
        {
            case BEHAVIOUR.START:
                {
                    dialog.Begin();
                }
                break;

            case BEHAVIOUR.END:
                {
                    dialog.End();
                }
                break;
        }
    }
}
