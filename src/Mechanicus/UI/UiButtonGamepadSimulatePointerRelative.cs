/*
 * Relays a UiButton's gamepad select, deselect and submit events to a target GameObject as pointer
 * enter, exit and click. It tries the special cases in CustomSelect, CustomDeselect and
 * CustomSubmit first, and the first matching component type skips the generic handlers. It differs
 * from UiButtonGamepadSimulatePointer in how the target is found. When simulateObject is not
 * assigned, the first relayed event takes the child at ObjectIndex under ReferenceTransform and
 * keeps it. Events are ignored unless the controller type is GAMEPAD and, when needActive is set,
 * the target is active in the hierarchy.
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
    public class UiButtonGamepadSimulatePointerRelative : MonoBehaviour
    {
        private UiButton refButton;
        [SerializeField]
        private Transform ReferenceTransform;
        [SerializeField]
        private int ObjectIndex;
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
            // Registered only while enabled and removed in OnDisable, so no handler stays attached
            // to the button.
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
                // The child is written back to simulateObject, so the lookup runs once and later
                // reordering of ReferenceTransform's children does not change the target. The
                // lookup happens only on a gamepad event, since the controller check comes first.
                simulateObject = ReferenceTransform.GetChild(ObjectIndex).gameObject;
                if (simulateObject == null) 
                {
                    return;
                }
            }

            if (needActive && !simulateObject.activeInHierarchy)
            {
                return;
            }

            // A new event is built for each call on the current EventSystem. Its position stays at
            // the default unless the deployment pointer case sets it.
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
           
            // Only the submit path checks that the source button is interactable.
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
        /// Returns true if a known component handled the select, so the generic enter relay is
        /// skipped; the first matching type in the listed order wins.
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
                    // Projects the pointer's world position to screen space through the
                    // UIArkMechCamera camera, so the enter handler sees a position over the
                    // object. With no camera this returns false, and the generic relay then sends
                    // enter with the default position.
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
        /// Deselect has no deployment pointer case, so that component receives the generic pointer
        /// exit instead.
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
        /// Submit lookup in the same first-match order. UIExploEventActionGlyph,
        /// UIArkMechMissionGiverButton, UIArkMechMissionListButton, UIArkMechDeployTroopSlot and
        /// UISkillButton are special-cased only here.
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
            
            // No known type matched, so the caller falls back to OnPointerClick on every
            // IPointerClickHandler on the target.
            return false;
        }
    }
}
