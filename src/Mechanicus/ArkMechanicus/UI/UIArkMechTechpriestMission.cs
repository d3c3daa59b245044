/*
 * Shows the techpriest mission element only once the story records the return from the tutorial as
 * ended; Show and Hide toggle it directly.
 */
using ZenveVik.Interfaces.Triggers;
using Mechanicus.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UIArkMechTechpriestMission : MonoBehaviour, IInitializable
    {
        public void Initialize()
        {
            this.gameObject.SetActive(SaveManager.Get().dataArk.story.IsBackFromTutorialEnded());
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
