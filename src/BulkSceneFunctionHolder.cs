/*
 * Scene helper whose one method calls SetgObject on the UiButtonEffectGameObject component of a
 * given GameObject.
 */
using ZenveVik.TimeManager;
using UnityEngine;
using TMPro;
using ZenveVik.GameSystems.Ui;

public class BulkSceneFunctionHolder : MonoBehaviour
{
    public void AssignSimulateButtom(GameObject go, int parentLevel)
    {
        go.GetComponent<UiButtonEffectGameObject>().SetgObject();
	}

}
