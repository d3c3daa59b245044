/*
 * Draws an energy gauge as a row of plot prefabs, rebuilt on every call. One overload shows a
 * plain count in cyan, and the other colours a techpriest's used, free and bonus energy
 * differently. The first child of each plot must carry an Image.
 */
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.UI;

public class UIArkMechTechpriestCustomizationGauge : MonoBehaviour
{
  public GameObject prefabPlot;
  public GameObject container;

  public void Populate(int value)
  {
    // A count of zero or below hides the gauge and draws no plots.
    this.gameObject.SetActive(value > 0);
    foreach (Component component in this.container.transform)
      Object.Destroy(component.gameObject);
    for (int index = 0; index < value; ++index)
      Object.Instantiate<GameObject>(this.prefabPlot, this.container.transform).transform.GetChild(0).GetComponent<Image>().color = Color.cyan;
  }

  public void Populate(EntityData entityData, int bonus = 0)
  {
    TechpriestData techpriestData = entityData as TechpriestData;
    if (techpriestData != null)
    {
      this.gameObject.SetActive(true);
      int usedEnergy = techpriestData.GetUsedEnergy();
      int totalEnergy = techpriestData.GetTotalEnergy();
      foreach (Component component in this.container.transform)
        Object.Destroy(component.gameObject);
      for (int index = 0; index < totalEnergy; ++index)
        Object.Instantiate<GameObject>(this.prefabPlot, this.container.transform).transform.GetChild(0).GetComponent<Image>().color = index >= usedEnergy && bonus <= 0 ? Color.white : Color.cyan;
      for (int index = 0; index < bonus; ++index)
        Object.Instantiate<GameObject>(this.prefabPlot, this.container.transform).transform.GetChild(0).GetComponent<Image>().color = Color.green;
    }
    else
      this.gameObject.SetActive(false);
  }
}
