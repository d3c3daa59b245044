/*
 * Fades a CanvasGroup in only while the active controller is a gamepad and the configured game
 * context is present, and fades it out otherwise. It re-evaluates on enable, on every controller
 * type change and on every context update. It subscribes to both static events in OnEnable and
 * removes them in OnDisable. Only alpha is animated.
 */
using ZenveVik.GameSystems.Contexts;
using DG.Tweening;
using Mechanicus.Dungeon.Data.Libraries;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.UI
{
    public class ConstraintGamepadAndContext : MonoBehaviour
    {
        [SerializeField]
        private CanvasGroup target;
        [SerializeField]
        [AssetList(Path = "Resources/GameSystems/Contexts/List")]
        private ScriptableObject context;
        private IGameContext gameContext;

        private IGameContext GameContext
        {
            get
            {
                if (gameContext == null)
                {
                    // The asset is cast with as, so one that does not implement IGameContext
                    // yields null and IsValid then reports false. The cast is retried on each
                    // access while the cached value stays null.
                    gameContext = context as IGameContext;
                }

                return gameContext;
            }
        }
        
        private void OnEnable()
        {
            if (target != null)
            {
                // Starts fully transparent so the Refresh below fades in from zero rather than
                // popping in.
                target.alpha = 0f;
            }

            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;

            GameContextSystem.OnUpdateContext += OnUpdateContext;
            Refresh();
        }

        private void OnDisable()
        {
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;

            GameContextSystem.OnUpdateContext -= OnUpdateContext;
        }

        private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            Refresh();
        }

        private void OnUpdateContext()
        {
            Refresh();
        }

        private void Refresh()
        {
            if (target == null)
            {
                return;
            }

            bool isValid = IsValid();
            
            // Kills any running fade on the group first, so a quick toggle does not leave two
            // tweens competing over alpha.
            target.DOKill();
            if (isValid)
            {
                target.DOFade(1f, 0.2f).SetEase(Ease.InSine);
            }
            else
            {
                target.DOFade(0f, 0.2f).SetEase(Ease.InSine);
            }
        }

        private bool IsValid()
        {
            if (ControllerManager.GetControllerType() != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                return false;
            }
            
            if (GameContext == null)
            {
                return false;
            }
            
            if (GameContextSystem.HasContext(GameContext) == false)
            {
                return false;
            }
            
            return true;
        }
    }
}
