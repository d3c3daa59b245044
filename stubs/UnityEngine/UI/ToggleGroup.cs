// Stand-in for the engine's ToggleGroup (UnityEngine.UI): of the toggles that joined it, switching one on switches the others off.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;

        readonly List<Toggle> toggles = new List<Toggle>();

        public bool allowSwitchOff
        {
            get { return m_AllowSwitchOff; }
            set { m_AllowSwitchOff = value; }
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (!toggles.Contains(toggle))
                toggles.Add(toggle);
        }

        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle other in toggles.ToArray())
                if (other != toggle)
                    other.isOn = false;
        }

        public bool AnyTogglesOn()
        {
            return toggles.Any(t => t.isOn);
        }
    }
}
