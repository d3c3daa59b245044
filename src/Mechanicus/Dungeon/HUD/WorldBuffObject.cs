using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.HUD
{
    /// <summary>
    /// Object shown in the world on a unit while it holds a buff (a shield, a mark...). It follows
    /// the unit's centre, raised by offset, until it is removed.
    /// </summary>
    public class WorldBuffObject : MonoBehaviour
    {
        [SerializeField]
        private Vector3 offset = Vector3.zero;

        private INodeBuffable nodeBuffable;
        private Buff buff;

        public Buff Buff
        {
            get { return buff; }
        }

        /// <summary>
        /// Binds the object to a unit and the buff it shows, places it on the unit and shows it.
        /// </summary>
        public void Setup(INodeBuffable nodeBuffable, Buff buff)
        {
            this.nodeBuffable = nodeBuffable;
            this.buff = buff;
            Follow();
            Show();
        }

        /// <summary>
        /// True when this object shows that copy of the buff on that unit.
        /// </summary>
        public bool Shows(INodeBuffable nodeBuffable, Buff buff)
        {
            return this.nodeBuffable == nodeBuffable && this.buff == buff
                && (buff == null || this.buff.instanceNumber == buff.instanceNumber);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Unbinds the object and destroys it at the end of the frame.
        /// </summary>
        public void Remove()
        {
            nodeBuffable = null;
            buff = null;
            Destroy(gameObject);
        }

        private void LateUpdate()
        {
            Follow();
        }

        private void Follow()
        {
            if (nodeBuffable == null)
            {
                return;
            }

            transform.position = nodeBuffable.GetCenterPosition() + offset;
        }
    }
}
