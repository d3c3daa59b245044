/*
 * Fills a name label and a value label for one of three entity attributes, chosen by the
 * serialized type. The value is read from the entity's attributes and the name comes from a
 * localized short label in upper case.
 */
using I2.Loc;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;

public class UIArkMechEntityAttribute : MonoBehaviour, IUIArkMechEntityData
{
  public UIArkMechEntityAttribute.ATTRIBUTE type;
  [SerializeField]
  private TextMeshProUGUI txtName;
  [SerializeField]
  private TextMeshProUGUI txtValue;

  public void Populate(EntityData data)
  {
    // Damage gets a leading "+", critical a trailing "%", and movement is a bare number; the (int)
    // casts drop any fraction, so 12.7 shows as 12. A type outside these three cases leaves both
    // labels unchanged.
    switch (type)
    {
      case UIArkMechEntityAttribute.ATTRIBUTE.DAMAGE:
        this.txtName.text = ScriptLocalization.UI.CharacDamageShort.ToUpper();
        this.txtValue.text = "+" + ((int) data.GetAttributes().GetValue<AttributeDamage>()).ToString();
        break;
      case UIArkMechEntityAttribute.ATTRIBUTE.CRITICAL:
        this.txtName.text = ScriptLocalization.UI.CharacCriticalShort.ToUpper();
        this.txtValue.text = ((int) data.GetAttributes().GetValue<AttributeCritical>()).ToString() + "%";
        break;
      case UIArkMechEntityAttribute.ATTRIBUTE.MOVEMENT:
        this.txtName.text = ScriptLocalization.UI.CharacMovementShort.ToUpper();
        this.txtValue.text = ((int) data.GetAttributes().GetValue<AttributeMovementRangeMax>()).ToString();
        break;
    }
  }

  public enum ATTRIBUTE
  {
    DAMAGE,
    CRITICAL,
    MOVEMENT,
  }
}
