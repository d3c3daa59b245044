using System.Globalization;
using Mechanicus.Dungeon.Data.Buffs;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Icon of one buff in a unit's icon bar, with the turns it has left. The count is hidden for
    /// buffs that wear off with attacks rather than turns, as in the buff list.
    /// </summary>
    public class HUDBuffIcon : MonoBehaviour
    {
        [SerializeField]
        private Image imgIcon;
        [SerializeField]
        private TextMeshProUGUI txtTurns;

        private Buff buff;

        public Buff Buff
        {
            get { return buff; }
        }

        public void Setup(Buff buff)
        {
            this.buff = buff;
            if (imgIcon != null)
            {
                imgIcon.sprite = buff != null ? buff.GetIcon() : null;
            }
            Refresh();
        }

        /// <summary>
        /// True when this icon shows that copy of the buff.
        /// </summary>
        public bool Shows(Buff buff)
        {
            return this.buff != null && buff != null && this.buff == buff && this.buff.instanceNumber == buff.instanceNumber;
        }

        public void Refresh()
        {
            if (txtTurns == null)
            {
                return;
            }

            bool showTurns = buff != null && buff.decreaseBehaviour != Buff.DECREASE_BEHAVIOUR.BASE_ATTACK && buff.nbTurn > 0;
            txtTurns.gameObject.SetActive(showTurns);
            if (showTurns)
            {
                txtTurns.text = buff.nbTurn.ToString(CultureInfo.InvariantCulture);
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Remove()
        {
            buff = null;
            Destroy(gameObject);
        }
    }
}
