/*
 * Holds the three level blueprints for one shop item and picks the next one to buy.
 */
using Mechanicus.Data.Customizations;
using UnityEngine;

public class UIArkMechShopBlueprintData : MonoBehaviour
{ 
    [SerializeField] private Blueprint blueprintLvl1;
    [SerializeField] private Blueprint blueprintLvl2;
    [SerializeField] private Blueprint blueprintLvl3;
    public Sprite overrideIcon;

    public Blueprint GetFirstBlueprint()
    {
        return blueprintLvl1;
    }
    
    /// <summary>
    /// Returns the lowest level that is still locked, checking level 1 first, then 2, then 3. It
    /// returns null when all three are unlocked.
    /// </summary>
    public Blueprint GetNextBlueprint()
    {
        if (!blueprintLvl1.IsUnlocked())
            return blueprintLvl1;
        if (!blueprintLvl2.IsUnlocked())
            return blueprintLvl2;
        if (!blueprintLvl3.IsUnlocked())
            return blueprintLvl3;
        return null;
    }
}
