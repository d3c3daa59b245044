/*
 * Panel that adds nothing to UIPanel. The shop window calls its Open and Close.
 */
using UnityEngine;

public class UIArkMechShopTechGlobal : UIPanel {
}
