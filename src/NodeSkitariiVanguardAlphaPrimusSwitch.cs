using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches a skitarii vanguard model between its normal look and the look of its alpha primus,
/// the leader the squad gets from a buff in battle or from the troop's third tier on the ark.
/// Each look is a set of objects under the model.
/// </summary>
public class NodeSkitariiVanguardAlphaPrimusSwitch : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> normalObjects = new List<GameObject>();

    [SerializeField]
    private List<GameObject> alphaPrimusObjects = new List<GameObject>();

    public void SetAlphaPrimus()
    {
        Switch(true);
    }

    public void SetNormal()
    {
        Switch(false);
    }

    private void Switch(bool alphaPrimus)
    {
        foreach (GameObject go in normalObjects)
        {
            if (go != null)
            {
                go.SetActive(!alphaPrimus);
            }
        }

        foreach (GameObject go in alphaPrimusObjects)
        {
            if (go != null)
            {
                go.SetActive(alphaPrimus);
            }
        }
    }
}
