using ZenveVik.TimeManager;
using UnityEngine;
using TMPro;
using ZenveVik.GameSystems.Player;
using ZenveVik.GameSystems.Ui;
using ZenveVik.GameSystems.Ui.State;
using ZenveVik.GameSystems.Ui.State.TalbleauCombat;

public class BulkSceneFunctionHolder : MonoBehaviour
{
    /// <summary>
    /// parentLevel is not read; only the component on go itself is used.
    /// </summary>
    public void AssignSimulateButtom(GameObject go, int parentLevel)
    {
        go.GetComponent<UiButtonEffectGameObject>().SetgObject();
	}

}
