using TMPro;
using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Name tag shown over a unit: the text of the tag, hidden while it is empty.
    /// </summary>
    public class HUDEntityName : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI txtName;

        public void SetName(string name)
        {
            if (txtName == null)
            {
                txtName = GetComponentInChildren<TextMeshProUGUI>(true);
            }
            if (txtName != null)
            {
                txtName.text = name ?? string.Empty;
            }
            gameObject.SetActive(!string.IsNullOrEmpty(name));
        }
    }
}
