/*
 * A click target that advances a tutorial story, with a background that fades in on Show and fades
 * out on Hide.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.ArkMechanicus.UI
{
    public class UITutoStoryBtnNext : MonoBehaviour, IPointerClickHandler
    {
        #pragma warning disable
        [SerializeField] Image   bg;
        [SerializeField] float   alpha;
        [SerializeField] StoryManager dialogStoryManager;
        [SerializeField] UIStoryMessage stroyMessage;
        #pragma warning restore

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (!dialogStoryManager.InProgress())
            {
                return;
            }

            // While text is still being revealed, a click shows it all and stops the manager's
            // coroutines, which include the message's Setup; unlike StoryManager.Validate, no
            // OnMessageEnd is raised.
            if (stroyMessage.InProgress())
            {
                stroyMessage.DirectDisplay();
                dialogStoryManager.StopAllCoroutines();
            }
            else
            {
                // With a mouse, clicks on the final message do nothing and leave it to be closed
                // another way; a gamepad can still validate it here.
                if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
                {
                    stroyMessage.Validate();
                }
                else if (!dialogStoryManager.IsLastMessage())
                {
                    stroyMessage.Validate();
                }
            }
        }
        public void Show()
        {
            gameObject.SetActive(true);
            // DOKill(false) drops a running fade without completing it, so the deactivation
            // callback of an unfinished Hide never runs after Show.
            bg.DOKill(false);
            bg.color = new Color(bg.color.r, bg.color.g, bg.color.b, 0);
            bg.DOFade(alpha, 0.3f);

        }
        public void Hide()
        {
            bg.DOKill(false);
            bg.DOFade(0, 0.3f).OnComplete(() => {
                gameObject.SetActive(false);
            });
        }
    }
}
