/*
 * Relays a UiButton's gamepad navigation events to another GameObject as if a mouse were used:
 * select becomes pointer enter, deselect becomes pointer exit and submit becomes pointer click.
 * Before the generic relay, CustomSelect, CustomDeselect and CustomSubmit check a fixed list of
 * known component types on the target and call that component's own method. The first type found
 * wins, and the generic handlers are then skipped. Nothing is relayed unless the controller type
 * is GAMEPAD, a target is assigned and, when needActive is set, the target is active in the
 * hierarchy.
 */
using ZenveVik.GameSystems.Ui;
using Mechanicus.ArkMechanicus;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Dungeon.Data.Libraries;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Mechanicus.UI
{
    [RequireComponent(typeof(UiButton))]
    public class UiButtonGamepadSimulatePointer : MonoBehaviour
    {
        private UiButton refButton;
        [SerializeField]
        private GameObject simulateObject;
        [SerializeField]
        private bool needActive;

        private UiButton Button
        {
            get
            {
                if (refButton == null) 
                {
                    refButton = GetComponent<UiButton>();
                }
                return refButton;
            }
        }
        
        private void OnEnable()
        {
            // Subscribed only while enabled and removed in OnDisable, so a disabled component
            // relays nothing and does not stay registered on the button.
            Button.OnEventTriggered += OnEventTriggered;
        }

        private void OnDisable()
        {
            Button.OnEventTriggered -= OnEventTriggered;
        }

        private void OnEventTriggered(UiButton button, UiButton.EVENT evt, BaseEventData eventData)
        {
            if (ControllerManager.GetControllerType() != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                return;
            }

            if (simulateObject == null)
            {
                return;
            }

            if (needActive && !simulateObject.activeInHierarchy)
            {
                return;
            }

            // A fresh event bound to the current EventSystem is built for each call. Its position
            // stays at the default unless a special case sets it.
            var pointerEvt = new PointerEventData(EventSystem.current);
            
            if (evt == UiButton.EVENT.ON_SELECT)
            {
                // Special cases
                if (CustomSelect(pointerEvt) == false) 
                {
                    IPointerEnterHandler[] arrEnterHandlers = simulateObject.GetComponents<IPointerEnterHandler>();
                    foreach (IPointerEnterHandler enterHandler in arrEnterHandlers)
                    {
                        enterHandler.OnPointerEnter(pointerEvt);
                    }
                }
            }

            if (evt == UiButton.EVENT.ON_DESELECT)
            {
                // Special cases
                if (CustomDeselect(pointerEvt) == false) 
                {
                    IPointerExitHandler[] arrExitHandlers = simulateObject.GetComponents<IPointerExitHandler>();
                    foreach (IPointerExitHandler exitHandler in arrExitHandlers)
                    {
                        exitHandler.OnPointerExit(pointerEvt);
                    }
                }
            }
           
            // Submit is relayed only while the source button is interactable; select and deselect
            // are relayed regardless.
            if (evt == UiButton.EVENT.ON_SUBMIT && button.IsInteractable())
            {
                // Special cases
                if (CustomSubmit(pointerEvt) == false) 
                {
                    IPointerClickHandler[] arrClickHandlers = simulateObject.GetComponents<IPointerClickHandler>();
                    foreach(IPointerClickHandler clickHandler in arrClickHandlers)
                    {
                        clickHandler.OnPointerClick(pointerEvt);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when a special case handled the select; false sends the generic pointer
        /// enter to every IPointerEnterHandler on the target. Types are checked in order, so an
        /// object carrying both UIExploEventActionText and UIExploEventActionTextEnd is handled as
        /// UIExploEventActionText.
        /// </summary>
        private bool CustomSelect(PointerEventData pointerEvt)
        {
            // UIExploEventActionText
            {
                UIExploEventActionText btnText = simulateObject.GetComponent<UIExploEventActionText>();
                if (btnText != null)
                {
                    btnText.Select();
                    return true;
                }
            }
            
            // UIExploEventActionTextEnd
            {
                UIExploEventActionTextEnd btnTextEnd = simulateObject.GetComponent<UIExploEventActionTextEnd>();
                if (btnTextEnd != null)
                {
                    btnTextEnd.Select();
                    return true;
                }
            }

            // UIArkMechDeploymentPointer
            {
                UIArkMechDeploymentPointer btnDeploymentPointer = simulateObject.GetComponent<UIArkMechDeploymentPointer>();
                if (btnDeploymentPointer != null) 
                {
                    // The deployment pointer needs a screen position, so its world position is
                    // projected through the UIArkMechCamera camera. With no camera this returns
                    // false, and the generic relay then calls OnPointerEnter on every enter
                    // handler, this pointer included, with the default position.
                    Camera camera = UIArkMechCamera.GetCamera();
                    if (camera == null) 
                    {
                        return false;
                    }

                    IPointerEnterHandler handler = btnDeploymentPointer;
                    if (handler != null) 
                    {
                        pointerEvt.position = camera.WorldToScreenPoint(btnDeploymentPointer.transform.position);
                        handler.OnPointerEnter(pointerEvt);
                    }
                    return true;
                }
            }

            // UIArkMechDeployTechpriest
            {
                UIArkMechDeployTechpriest btnTechpriest = simulateObject.GetComponent<UIArkMechDeployTechpriest>();
                if (btnTechpriest != null)
                {
                    btnTechpriest.Select();
                    return true;
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// Same ordered lookup for deselect. UIArkMechDeploymentPointer has no case here, so it
        /// gets the generic pointer exit.
        /// </summary>
        private bool CustomDeselect(PointerEventData pointerEvt)
        {
            // UIExploEventActionText
            {
                UIExploEventActionText btnText = simulateObject.GetComponent<UIExploEventActionText>();
                if (btnText != null)
                {
                    btnText.PointerExit();
                    return true;
                }
            }
            
            // UIExploEventActionTextEnd
            {
                UIExploEventActionTextEnd btnTextEnd = simulateObject.GetComponent<UIExploEventActionTextEnd>();
                if (btnTextEnd != null)
                {
                    btnTextEnd.PointerExit();
                    return true;
                }
            }

            // UIArkMechDeployTechpriest
            {
                UIArkMechDeployTechpriest btnTechpriest = simulateObject.GetComponent<UIArkMechDeployTechpriest>();
                if (btnTechpriest != null)
                {
                    btnTechpriest.Unselect();
                    return true;
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// Same ordered lookup for submit: a match calls that component's own press method instead
        /// of OnPointerClick. UIExploEventActionGlyph, the two mission buttons, the troop slot and
        /// UISkillButton have a case only here, so select and deselect on them fall to the generic
        /// relay.
        /// </summary>
        private bool CustomSubmit(PointerEventData pointerEvt)
        {
            // UIExploEventActionText
            {
                UIExploEventActionText exploActionText = simulateObject.GetComponent<UIExploEventActionText>();
                if (exploActionText != null) 
                {
                    exploActionText.PointerClick();
                    return true;
                }
            }

            // UIExploEventActionGlyph
            {
                UIExploEventActionGlyph exploActionGlyph = simulateObject.GetComponent<UIExploEventActionGlyph>();
                if (exploActionGlyph != null) 
                {
                    exploActionGlyph.Pressed();
                    return true;
                }
            }

            // UIExploEventActionTextEnd
            {
                UIExploEventActionTextEnd exploActionText = simulateObject.GetComponent<UIExploEventActionTextEnd>();
                if (exploActionText != null) 
                {
                    exploActionText.PointerClick();
                    return true;
                }
            }
            
            // UIArkMechMissionGiverButton
            {
                UIArkMechMissionGiverButton missionGiverButton = simulateObject.GetComponent<UIArkMechMissionGiverButton>();
                if (missionGiverButton != null) 
                {
                    missionGiverButton.TriggerPress();
                    return true;
                }
            }
            
            // UIArkMechMissionListButton
            {
                UIArkMechMissionListButton missionListButton = simulateObject.GetComponent<UIArkMechMissionListButton>();
                if (missionListButton != null) 
                {
                    missionListButton.OnPressGamepad();
                    return true;
                }
            }
            
            // UIArkMechDeployTroopSlot
            {
                UIArkMechDeployTroopSlot deployTroopSlot = simulateObject.GetComponent<UIArkMechDeployTroopSlot>();
                if (deployTroopSlot != null) 
                {
                    deployTroopSlot.AddWithGamepad();
                    return true;
                }
            }
            
            // UISkillButton
            {
                UISkillButton btn = simulateObject.GetComponent<UISkillButton>();
                if (btn != null) 
                {
                    btn.TriggerPress();
                    return true;
                }
            }
            
            return false;
        }
    }
}
