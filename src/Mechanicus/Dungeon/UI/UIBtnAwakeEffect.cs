/*
 * Icon button that fills the shared mouse tooltip while hovered. Awake subscribes ShowDescription
 * and HideDescription to the base button's enter and exit events. On enter, each stored line is
 * written in white and the tooltip is shown; on exit, the tooltip is hidden. SetDescription stores
 * the caller's list by reference, so later edits to it appear on the next hover.
 */
using System.Collections.Generic;
using ZenveVik.GameSystems.Ui;
using FMODUnity;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Mechanicus.Dungeon.UI
{
    public class UIBtnAwakeEffect : UIIconButton
    {
        private List<string> descriptions = new List<string>();
        

        #region MonoBehaviour
        private void Awake()
        {
            OnEnter += ShowDescription;
            OnExit += HideDescription;
        }
        #endregion


        

        void ShowDescription(UIStateButton.STATE state)
        {
            // A null list skips showing the tooltip entirely, while an empty list still shows it
            // with no added lines.
            if (descriptions != null)
            {
                foreach (string description in descriptions)
                {
                    UIManager.GetUI<UIMouseInfo>().AddLine(description, Color.white);
                }

                UIManager.GetUI<UIMouseInfo>().Show();
            }
        }

       

        void HideDescription()
        {
            UIManager.GetUI<UIMouseInfo>().Hide();
        }


        public void SetDescription(List<string> descriptions)
        {
            this.descriptions = descriptions;
        }

    }
}
